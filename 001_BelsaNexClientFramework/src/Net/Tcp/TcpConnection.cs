namespace BelsaNex.ClientFramework.Net.Tcp
{
	/// <summary>
	/// A TCP connection to the server. This client opens none yet.
	/// </summary>
	public class TcpConnection
	{
	}
}
