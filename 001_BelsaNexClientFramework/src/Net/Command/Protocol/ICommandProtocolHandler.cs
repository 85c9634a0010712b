namespace BelsaNex.ClientFramework.Net.Command.Protocol
{
    /// <summary>
    /// Signature for callbacks that receive a net command request.
    /// </summary>
    public delegate void NetRequestEvent(NetCommandRequest request);

    /// <summary>
    /// A command protocol handler. This is a class responsible for sending out net command requests.
    /// </summary>
    public interface ICommandProtocolHandler
    {
        /// <summary>
        /// Send the request to the server.
        /// </summary>
        bool Send(NetCommandRequest request);
    }
}
