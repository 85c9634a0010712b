using System;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Net.Http.Common;
using BelsaNex.ClientFramework.Utils;

namespace BelsaNex.ClientFramework.Net.Command.Protocol
{
	/// <summary>
	/// Sends a command as an HTTP POST of its params and request id to the network destination
	/// joined with the command, and hands the reply to the reply handler and then the command.
	/// </summary>
	public class HttpCommandProtocolHandler : ICommandProtocolHandler
	{
		private readonly NetworkHandler networkHandler;
		private readonly IServerEnvironment serverEnvironment;

		public HttpCommandProtocolHandler(NetworkHandler networkHandler, IServerEnvironment serverEnvironment)
		{
			this.networkHandler = networkHandler;
			this.serverEnvironment = serverEnvironment;
		}

		public bool Send(NetCommandRequest request)
		{
			var httpHandler = networkHandler.httpHandler;
			if (httpHandler == null)
			{
				return false;
			}

			var requestId = new HttpPostParamBuilder();
			requestId.AddParam("request_id", request.requestId);
			var postData = string.IsNullOrEmpty(request.command.Params) ? requestId.ToString() : request.command.Params + "&" + requestId;

			var requestData = new HttpRequestData(serverEnvironment.GetNetworkDestination() + request.command.Command, FileUtils.GetBytes(postData));
			requestData.ResponseEvent += (sender, e) => ResponseReceived(request, e);
			httpHandler.QueueHttpRequest(requestData);
			return true;
		}

		private void ResponseReceived(NetCommandRequest request, EventArgs e)
		{
			request.response = JsonUtils.ConvertToJsonData(HttpEventArgs.GetText(e));
			// The request stays in the queue while the reply is handled, so an error can name it.
			var jsonResponse = networkHandler.jsonResponseHandler.HandleResponse(request.response);
			networkHandler.commandHandler.GetRequestQueue().Remove(request);

			if (jsonResponse != null && jsonResponse.success)
			{
				request.command.OnResponse(request);
			}
			else
			{
				request.command.OnFailure(request);
			}
		}
	}
}
