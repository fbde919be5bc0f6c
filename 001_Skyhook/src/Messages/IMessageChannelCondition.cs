namespace Skyhook.Messages
{
    /// <summary>
    /// Tells ProcessWhile whether the message at the head of a channel is due.
    /// </summary>
    public interface IMessageChannelCondition<T>
    {
        bool NeedToProcess(T message);
    }
}
