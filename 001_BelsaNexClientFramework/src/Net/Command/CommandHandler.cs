using System.Collections.Generic;
using System.Threading;
using BelsaNex.ClientFramework.Net.Command.Protocol;

namespace BelsaNex.ClientFramework.Net.Command
{
	/// <summary>
	/// Sends commands and keeps each request until its reply is handled.
	/// </summary>
	public class CommandHandler
	{
		private readonly NetCommandRequestQueue requestQueue = new NetCommandRequestQueue();
		private readonly Dictionary<NetCommandProtocol, ICommandProtocolHandler> protocolHandlers = new Dictionary<NetCommandProtocol, ICommandProtocolHandler>(new NetProtocolComparer());
		private int lastRequestId;

		public NetCommandRequestQueue GetRequestQueue()
		{
			return requestQueue;
		}

		public void AddProtocolHandler(NetCommandProtocol protocol, ICommandProtocolHandler handler)
		{
			protocolHandlers[protocol] = handler;
		}

		/// <summary>
		/// Sends the command under a new request id; a request that can't be sent fails at once.
		/// </summary>
		public NetCommandRequest SendCommand(NetCommand command, NetCommandProtocol protocol = NetCommandProtocol.Http)
		{
			var request = new NetCommandRequest(Interlocked.Increment(ref lastRequestId), command, protocol);
			requestQueue.Add(request);

			ICommandProtocolHandler handler;
			if (!protocolHandlers.TryGetValue(protocol, out handler) || !handler.Send(request))
			{
				NetLogger.Error("Unable to send over " + protocol + ": " + request.GetTcpCommandCall());
				requestQueue.Remove(request);
				command.OnFailure(request);
			}

			return request;
		}
	}
}
