using BelsaNex.ClientUnity.Loading;

namespace BelsaNex.ClientUnity.Core
{
    /// <summary>
    /// Starts one of the game's SDKs during the loading sequence.
    /// </summary>
    public interface ISDKInitProcess
    {
        event LoadEventComplete LoadingComplete;
        event LoadEventAborted LoadingAborted;

        void Execute(LoadingStateData state);
    }
}
