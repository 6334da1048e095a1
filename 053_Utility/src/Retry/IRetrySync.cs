namespace Utility.Retry
{
    /// <summary>
    /// Synchronises a retried operation with the signal that reports its outcome.
    /// </summary>
    public interface IRetrySync
    {
        void Reset();

        void Set(bool success);

        bool Wait(int milliseconds = 0);

        bool Retry();
    }
}
