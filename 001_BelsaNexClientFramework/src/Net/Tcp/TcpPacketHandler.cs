namespace BelsaNex.ClientFramework.Net.Tcp
{
	/// <summary>
	/// Hands packets of a TCP connection to its filters. This client opens no TCP connection yet.
	/// </summary>
	public class TcpPacketHandler
	{
	}
}
