namespace BelsaNex.ClientUnity.Loading
{
	/// <summary>
	/// The steps of the loading sequence.
	/// </summary>
	public enum LoadingState
	{
		Version,
		Config,
		SDKInit,
		Update,
		Login,
		ValidatePlatform
	}
}
