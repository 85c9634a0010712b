/*
 * Loading step that asks each platform provider to validate the loaded player against the platform
 * user data. If every provider accepts, or the provider list is null, the step completes. If any
 * provider rejects, TCP is disabled and the loading manager reloads instead of aborting.
 */
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientUnity.Core;
using BelsaNex.ClientUnity.Data.Interfaces;
using BelsaNex.ClientUnity.Platform;

namespace BelsaNex.ClientUnity.Loading.Process
{
	public class ValidatePlatformProcess : AbstractLoadingProcess
	{
		#region implemented abstract member of LoadingProcess

		public override void Execute(LoadingStateData state)
		{
			var player = state.GetPlayer();
			// With no player in the state, the step aborts before any provider runs.
			if(player == null)
			{
				FrameworkLogger.Error("Player null in ValidatePlatformProcess");
				Abort();

				return;
			}

			var gameManager = state.loadingManager.GetGameManager();

			if(!ValidatePlatforms(gameManager, state.GetPlatformUserData(), player))
			{
				gameManager = state.loadingManager.GetGameManager();

				// On a rejection the step neither completes nor aborts; Reload is called after TCP
				// is disabled.
				gameManager.GetNetworkHandler().GetConnectionStateHandler().DisableTcp();
				state.loadingManager.Reload();
				return;
			}

			Complete();

			return;
		}

		private bool ValidatePlatforms(IGameManager gameManager, IPlatformUserData userData, IPlayer player)
		{
			// This is a direct cast, so the information provider must implement
			// IPlatformProviderInformation.
			var platformProvider = (IPlatformProviderInformation)gameManager.GetGameInformationProvider();
			var platformProviders = platformProvider.GetPlatformProviders();
			if(platformProviders == null)
			{
				return true;
			}

			// Stops at the first provider that rejects, so later providers are not asked.
			for(int i = 0; i < platformProviders.Length; i++)
			{
				if(!platformProviders[i].ValidatePlatformId(userData, player))
				{
					return false;
				}
			}

			return true;
		}

		#endregion

		#region IRetryable implementation

		public override int GetMaxRetries()
		{
			return 1;
		}

		#endregion

		#region implemented abstract member of LoadingProcess

		public override LoadingState GetState()
		{
			return LoadingState.ValidatePlatform;
		}

		#endregion
	}
}
