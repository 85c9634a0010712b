namespace BelsaNex.ClientFramework.Net.Tcp.Packet
{
	/// <summary>
	/// A text packet of a TCP connection.
	/// </summary>
	public class TcpTextPacket
	{
	}
}
