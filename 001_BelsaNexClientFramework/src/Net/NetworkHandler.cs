using BelsaNex.ClientFramework.Net.Command;
using BelsaNex.ClientFramework.Net.Command.Protocol;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Net.Http;
using BelsaNex.ClientFramework.Net.Response;

namespace BelsaNex.ClientFramework.Net
{
	/// <summary>
	/// Holds the client's network parts: HTTP, the reply handler and the command handler.
	/// </summary>
	public class NetworkHandler
	{
		public IHttpHandler httpHandler;
		public JsonResponseHandler jsonResponseHandler;
		public CommandHandler commandHandler;

		private readonly ConnectionStateHandler connectionStateHandler = new ConnectionStateHandler();

		public NetworkHandler(IServerEnvironment serverEnvironment)
		{
			httpHandler = new HttpHandler();
			jsonResponseHandler = new JsonResponseHandler(this);
			commandHandler = new CommandHandler();
			commandHandler.AddProtocolHandler(NetCommandProtocol.Http, new HttpCommandProtocolHandler(this, serverEnvironment));
		}

		public ConnectionStateHandler GetConnectionStateHandler()
		{
			return connectionStateHandler;
		}

		/// <summary>
		/// Raised to the listeners of jsonResponseHandler.OnDesyncDelegate, as a desync in a reply is.
		/// </summary>
		public void ThrowDesync(Error error, bool instantReload)
		{
			jsonResponseHandler.ThrowDesync(error, instantReload, 0);
		}
	}
}
