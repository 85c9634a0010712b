namespace BelsaNex.ClientUnity.Loading
{
    /// <summary>
    /// One step of the loading sequence.
    /// </summary>
    public interface ILoadingProcess
    {
        event LoadEventComplete LoadingComplete;
        event LoadEventAborted LoadingAborted;

        void Execute(LoadingStateData state);

        void Abort();

        LoadingState GetState();
    }
}
