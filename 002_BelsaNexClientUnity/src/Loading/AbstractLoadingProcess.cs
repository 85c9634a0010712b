namespace BelsaNex.ClientUnity.Loading
{
	/// <summary>
	/// Base of the loading steps: Complete and Abort raise the step's events, and Retry runs
	/// Execute again.
	/// </summary>
	public abstract class AbstractLoadingProcess : ILoadingProcess, IRetryable<LoadingStateData>
	{
		public event LoadEventComplete LoadingComplete;
		public event LoadEventAborted LoadingAborted;

		public abstract void Execute(LoadingStateData state);

		public abstract LoadingState GetState();

		public abstract int GetMaxRetries();

		public virtual void Retry(LoadingStateData state)
		{
			Execute(state);
		}

		public virtual void Abort()
		{
			if(LoadingAborted != null)
			{
				LoadingAborted(false);
			}
		}

		protected virtual void Complete()
		{
			Complete(null);
		}

		protected void Complete(object result)
		{
			if(LoadingComplete != null)
			{
				LoadingComplete(result);
			}
		}
	}
}
