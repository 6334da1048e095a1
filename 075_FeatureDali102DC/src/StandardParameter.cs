using CommLayerInterface;

/// <summary>
/// Status names the channel table script queues its reads and writes with; each is the read or
/// write status of the queue.
/// </summary>
internal static class StandardParameter
{
    internal enum MessageStatus
    {
        Read = ReadWriteStatus.Read,
        Write = ReadWriteStatus.Write
    }
}
