/*
 * Reasons a TCP connection ended; Error, as zero, is the default value.
 */
namespace BelsaNex.ClientFramework.Net.Tcp
{
    public enum TcpDisconnectReason
    {
        Error = 0,
        Desync = 1,
        UnableToConnect = 2,
        ConnectionDropped = 3,
        ConnectionDisabled = 4,
        TimeOut = 5,
    }
}
