namespace BelsaNex.ClientFramework.Net.Tcp.Packet
{
	/// <summary>
	/// A binary packet of a TCP connection.
	/// </summary>
	public class TcpPacket
	{
	}
}
