namespace BelsaNex.ClientUnity.Loading
{
	/// <summary>
	/// Raised when a loading step completes, with what it produced (or null).
	/// </summary>
	public delegate void LoadEventComplete(object result);

	/// <summary>
	/// Raised when a loading step aborts; a critical abort is not retried.
	/// </summary>
	public delegate void LoadEventAborted(bool critical);
}
