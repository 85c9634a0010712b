using LitJson;

namespace BelsaNex.ClientFramework.Net.Command
{
	/// <summary>
	/// One sending of a NetCommand, known to the server by its request id.
	/// </summary>
	public class NetCommandRequest
	{
		public readonly int requestId;
		public readonly NetCommand command;
		public readonly NetCommandProtocol protocol;

		/// <summary>
		/// The server's reply, once it has arrived; null when none could be read.
		/// </summary>
		public JsonData response;

		public NetCommandRequest(int requestId, NetCommand command, NetCommandProtocol protocol)
		{
			this.requestId = requestId;
			this.command = command;
			this.protocol = protocol;
		}

		/// <summary>
		/// The command and its params as one line, such as "/player/info id=5".
		/// </summary>
		public string GetTcpCommandCall()
		{
			return string.IsNullOrEmpty(command.Params) ? command.Command : command.Command + " " + command.Params;
		}
	}
}
