/*
 * Loading step that asks the server for the current version, sending the user's language code, and
 * checks the reply before continuing. HttpResponseReceived aborts on invalid JSON, a failed
 * response or a non-positive time; otherwise it applies the server time to the TimerManager. A
 * missing or mismatching version raises a desync through the network handler instead of aborting.
 * A valid version is stored in the loading state and passed to Complete. Cleanup clears the fields
 * on both the complete and abort paths.
 */
using System;
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientFramework.Net.Http.Common;
using BelsaNex.ClientFramework.Net.Response;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Time;
using BelsaNex.ClientFramework.Utils;
using BelsaNex.ClientUnity.Common;
using BelsaNex.ClientUnity.Loading.Response;
using BelsaNex.ClientUnity.Localization;
using LitJson;

namespace BelsaNex.ClientUnity.Loading.Process
{
	public class RetrieveVersionProcess : AbstractLoadingProcess
	{
		private int maxRetries;

		private HttpRequestData _request;
		private LoadingStateData _state;

		/// <summary>
		/// The default constructor allows 2 retries, which GetMaxRetries reports.
		/// </summary>
		public RetrieveVersionProcess() : this(2)
		{
		}

		public RetrieveVersionProcess(int maxRetries)
		{
			this.maxRetries = maxRetries;
		}

		public override void Execute(LoadingStateData state)
		{
			_state = state;

			var gameManager = state.loadingManager.GetGameManager();
			var configFile = gameManager.ConfigFile;

			var languageCode = LanguageUtils.GetUserLanguageCode(configFile);

			var paramBuilder = new HttpPostParamBuilder();
			paramBuilder.AddParam("language", languageCode);

			_request = new HttpRequestData(gameManager.GetGameInformationProvider().GetServerEnvironment().GetNetworkDestination() + CommandInterface.Auth + "version", FileUtils.GetBytes(paramBuilder.ToString()));
			_request.ResponseEvent += HttpResponseReceived;

			var httpHandler = gameManager.GetNetworkHandler().httpHandler;
			if(httpHandler == null)
			{
				FrameworkLogger.Error("No http handler found");
				Abort();

				return;
			}

			httpHandler.QueueHttpRequest(_request);	
		}

		private void HttpResponseReceived(object sender, EventArgs e)
		{
			var contentString = HttpEventArgs.GetText(e);
			var jsonData = JsonUtils.ConvertToJsonData(contentString);
			if(jsonData == null)
			{
				FrameworkLogger.Error("Invalid Response");
				Abort();

				return;
			}

			var gameManager = _state.loadingManager.GetGameManager();
			var networkHandler = gameManager.GetNetworkHandler();
			var jsonResponse = networkHandler.jsonResponseHandler.HandleResponse(jsonData);
			if(jsonResponse == null || !jsonResponse.success)
			{
				FrameworkLogger.Error("Invalid version response");
				Abort();

				return;
			}
			else if(jsonResponse.time <= 0)
			{
				FrameworkLogger.Error("Invalid time response: " + contentString);
				Abort();

				return;
			}

			var timeManager = TimerManager.Instance();
			if(timeManager != null)
			{
				// The server time is applied before the version check, so it is set even when the
				// version then causes a desync.
				timeManager.SetServerTime(jsonResponse.time);
			}

			var versionResponse = new HttpVersionResponse(jsonData);
			// The desync paths neither complete nor abort this step; both pass false as
			// ThrowDesync's second argument.
			if (versionResponse.version == null)
			{
				networkHandler.ThrowDesync(Error.BadServerVersionResponse, false);
				return;
			}

			//Validate the client version matches
			var version = versionResponse.version;
			var serverEnvironment = gameManager.GetGameInformationProvider().GetServerEnvironment();
			// Compares the server's version with the client version from the server environment. A
			// mismatch raises a desync rather than calling Abort.
			if (!VersionReader.IsVersionFloatValid(version, serverEnvironment.GetClientVersion()))
			{
                gameManager.GetNetworkHandler().ThrowDesync(Error.BadServerVersionResponse, false);
				return;
			}
			
			_state.SetVersionResponse(versionResponse);
			Complete(versionResponse);
		}

		private void Complete(HttpVersionResponse versionResponse)
		{
			Cleanup();

			base.Complete(versionResponse);
		}

		private void Cleanup()
		{
			_request = null;
			_state = null;
		}

		#region implemented abstract members of LoadingProcess

		public override void Abort()
		{
			Cleanup();

			base.Abort();
		}

		public override LoadingState GetState()
		{
			return LoadingState.Version;
		}

		public override int GetMaxRetries()
		{
			return maxRetries;
		}

		#endregion
	}
}
