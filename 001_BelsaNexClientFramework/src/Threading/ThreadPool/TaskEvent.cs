/*
 * Callback signature for events that each report a single threaded task.
 */
namespace BelsaNex.ClientFramework.Threading.ThreadPool
{
    public delegate void TaskEvent(IThreadedTask task);
}
