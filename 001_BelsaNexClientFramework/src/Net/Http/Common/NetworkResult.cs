/*
 * Outcome of a network operation; Success is zero and therefore the default.
 */
namespace BelsaNex.ClientFramework.Net.Http.Common
{
    public enum NetworkResult
    {
        Success = 0,
        Error = 1,
        Cancelled = 2,
        TimedOut = 3,
    }
}
