/*
 * Turns each parsed JSON reply into a JsonResponse and reacts to its error. Relogin errors fire
 * OnDeauthenticateDelegate. HTTP errors are logged, with the queued request's command when
 * data.request_id resolves to one. Desync errors raise OnDesyncDelegate. Every error is then
 * dispatched as ErrorReceived through MessageQueue. On success, a time sync requested by
 * TriggerTimeSync applies the reply's server time once.
 */
using System;
using LitJson;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Utils;
using BelsaNex.ClientFramework.Net.Event;
using BelsaNex.ClientFramework.Net.Command;
using BelsaNex.ClientFramework.Time;
using BelsaNex.ClientFramework.Threading.Messaging;

namespace BelsaNex.ClientFramework.Net.Response
{
	public class JsonResponseHandler
	{
		public event DesyncEvent OnDesyncDelegate;
		public event Action OnDeauthenticateDelegate;

		public event EventHandler ErrorReceived;

		private readonly NetworkHandler networkHandler;

		/// <summary>
		/// One-shot flag: TriggerTimeSync sets it and the next successful reply clears it.
		/// </summary>
		private bool syncTime;

		public JsonResponseHandler(NetworkHandler networkHandler)
		{
			this.networkHandler = networkHandler;
		}

		public void TriggerTimeSync()
		{
			syncTime = true;
		}

		public JsonResponse HandleResponse(JsonData data)
		{
			if(data == null)
			{
				NetLogger.Error("JsonData was null when attempting to parse the Json Response");
				return null;
			}

			JsonResponse response = new JsonResponse(data);
			if (response.error != Error.None)
			{
				// These checks are separate ifs, so one error can set off several of the reactions
				// below.
				if (response.error == Error.ReLoginRequired
				    || response.error == Error.HwidKeyNotActive)
				{
					if (OnDeauthenticateDelegate != null)
					{
						OnDeauthenticateDelegate();
					}
				}

				if (ErrorUtils.IsHttpError(response.error)) {
					JsonData requestIdObject = data.Get("data").Get("request_id");
					NetCommandRequest request = null;
					// The request is looked up only when the id is an integer; otherwise the error
					// is logged without a command.
					if(requestIdObject != null && requestIdObject.IsInt)
					{
						int requestId = (int) requestIdObject;
						request = networkHandler.commandHandler.GetRequestQueue().GetByRequestId(requestId);
					}
					
					if(request == null)
					{
						NetLogger.Error("Http Error: " + response.error);
					}
					else
					{
						NetLogger.Error("Http Error: " + response.error + " request: " + request.GetTcpCommandCall());
					}
				}

				if (ErrorUtils.IsDesyncError(response.error))
				{
					// Only CallHistoryLost demands an instant reload; e.g. Suspended gives
					// instantReload false and reads its seconds from data.seconds_remaining.
					bool instantReload = response.error == Error.CallHistoryLost;
					int secondsRemaining = 0;
					if (response.error == Error.Suspended || response.error == Error.PlayerMaintenance)
					{
						secondsRemaining = data.Get("data").Get("seconds_remaining").GetInt();
					}
					
					ThrowDesync(response.error, instantReload, secondsRemaining);
				}

				// This runs after any deauthentication or desync callbacks, which are invoked
				// directly beforehand.
				MessageQueue.Invoke(ErrorReceived, response);
			}
			else if(syncTime)
			{
				// An error reply leaves the flag set, so the sync waits for a later successful
				// reply.
				syncTime = false;
				TimerManager.Instance().SetServerTime(response.time);
			}
			
			return response;
		}
		
		/// <summary>
		/// Public so callers can raise a desync directly; it does nothing when there are no
		/// subscribers.
		/// </summary>
		public void ThrowDesync(Error error, bool instantReload, int secondsRemaining)
		{
			if(OnDesyncDelegate != null)
			{
				OnDesyncDelegate(this, new DesyncEventArgs(error, instantReload, secondsRemaining));
			}
		}
	}
}
