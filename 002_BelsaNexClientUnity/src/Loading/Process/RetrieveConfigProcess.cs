/*
 * Loading step that fetches server configuration over HTTP and stores it in the loading state.
 * Execute keeps the state and request in fields and queues a request to the auth "config" endpoint
 * with "&" as its body. ParseResponse checks the reply and then completes or aborts on the main
 * thread through MessageQueue.Invoke. Complete and Abort both clear the fields before raising
 * LoadingComplete or LoadingAborted, and Retry simply runs Execute again.
 */
using System;
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Net.Http.Common;
using BelsaNex.ClientFramework.Net.Response;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Utils;
using BelsaNex.ClientUnity.Config.Server;
using LitJson;

namespace BelsaNex.ClientUnity.Loading.Process
{
	public partial class RetrieveConfigProcess : ILoadingProcess, IRetryable<LoadingStateData>
	{
		private HttpRequestData _request;
		private LoadingStateData _state;

		#region ILoadingProcess implementation

		public event LoadEventComplete LoadingComplete;
		public event LoadEventAborted LoadingAborted;

		public void Execute(LoadingStateData state)
		{
			_state = state;

			var gameManager = state.loadingManager.GetGameManager();

			_request = new HttpRequestData(gameManager.GetGameInformationProvider().GetServerEnvironment().GetNetworkDestination() + CommandInterface.Auth + "config", FileUtils.GetBytes("&"));
			_request.ResponseEvent += HttpResponseReceived;

			var httpHandler = gameManager.GetNetworkHandler().httpHandler;
			// Without an HTTP handler the step aborts immediately, and no request is queued.
			if(httpHandler == null)
			{
				FrameworkLogger.Error("No http handler found");
				Abort();

				return;
			}

			httpHandler.QueueHttpRequest(_request);
		}

		private void ParseResponse(object args)
		{
			// args is cast to EventArgs to read the response text. A body that does not convert to
			// JSON aborts the step, with "Invalid Response" passed as the sender string.
			var jsonData = JsonUtils.ConvertToJsonData(HttpEventArgs.GetText((EventArgs)args));
			if(jsonData == null)
			{
				MessageQueue.Invoke(AbortOnMainThread, "Invalid Response");

				return;
			}

			var jsonResponse = _state.loadingManager.GetGameManager().GetNetworkHandler().jsonResponseHandler.HandleResponse(jsonData);
			if(jsonResponse == null || !jsonResponse.success)
			{
				MessageQueue.Invoke(AbortOnMainThread, "Invalid config response");

				return;
			}

			// The parsed config is stored without a null check, and completion is deferred to the
			// main thread.
			var config = ServerConfig.TryParse(jsonData);

			_state.SetConfig(config);
			MessageQueue.Invoke(CompleteOnMainThread);
		}

		private void AbortOnMainThread(object sender, System.EventArgs e)
		{
			// A string sender carries the message given to MessageQueue.Invoke, and it is logged
			// before the step aborts.
			if (sender is string)
			{
				FrameworkLogger.Error((string)sender);
			}

			Abort();
		}

		private void CompleteOnMainThread(object sender, System.EventArgs e)
		{
			Complete();
		}

		private void Complete()
		{
			Cleanup();

			if(LoadingComplete != null)
			{
				LoadingComplete(null);
			}
		}

		private void Cleanup()
		{
			_request = null;
			_state = null;
		}

		public void Abort()
		{
			Cleanup();

			if(LoadingAborted != null)
			{
				// Every failure path in this step raises LoadingAborted with false.
				LoadingAborted(false);
			}
		}

		public LoadingState GetState()
		{
			return LoadingState.Config;
		}

		#endregion

		#region IRetryable implementation

		public void Retry(LoadingStateData state)
		{
			Execute(state);
		}

		public int GetMaxRetries()
		{
			return 3;
		}

		#endregion
	}
}
