namespace Skyhook.Messages
{
    /// <summary>
    /// Runs each message taken from a channel.
    /// </summary>
    public class CommandProcessor<T> where T : Command
    {
        public virtual void Process(T message)
        {
            message.Execute();
        }
    }
}
