namespace BelsaNex.ClientUnity.Loading
{
    /// <summary>
    /// A step that may run again after it aborts, up to GetMaxRetries times.
    /// </summary>
    public interface IRetryable<T>
    {
        void Retry(T state);

        int GetMaxRetries();
    }
}
