/*
 * Payload kinds numbered 0x00 through 0x03, with Binary as the zero default.
 */
namespace BelsaNex.ClientFramework.Net.Tcp.Packet
{
    public enum TcpPacketType
    {
        Binary = 0x00,
        Text = 0x01,
        Ping = 0x02,
        Json = 0x03
    }
}
