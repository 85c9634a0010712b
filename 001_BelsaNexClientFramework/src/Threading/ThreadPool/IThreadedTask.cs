namespace BelsaNex.ClientFramework.Threading.ThreadPool
{
    /// <summary>
    /// A task run off the main thread.
    /// </summary>
    public interface IThreadedTask
    {
    }
}
