namespace Skyhook.Messages
{
    /// <summary>
    /// A message that carries its own action.
    /// </summary>
    public abstract class Command
    {
        public abstract void Execute();
    }
}
