namespace BelsaNex.ClientFramework.Net.Command
{
	/// <summary>
	/// The ways a command request can travel to the server.
	/// </summary>
	public enum NetCommandProtocol
	{
		Http = 0,
		Tcp = 1
	}
}
