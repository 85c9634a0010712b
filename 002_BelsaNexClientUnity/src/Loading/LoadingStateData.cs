using BelsaNex.ClientUnity.Config.Server;
using BelsaNex.ClientUnity.Data.Interfaces;
using BelsaNex.ClientUnity.Loading.Response;

namespace BelsaNex.ClientUnity.Loading
{
	/// <summary>
	/// What the steps of one run of the loading sequence hand on to each other.
	/// </summary>
	public class LoadingStateData
	{
		public readonly LoadingManager loadingManager;

		private ServerConfig _config;
		private HttpVersionResponse _versionResponse;
		private IPlayer _player;
		private IPlatformUserData _platformUserData;
		private bool _moldLoadingPreempted;

		public LoadingStateData(LoadingManager loadingManager)
		{
			this.loadingManager = loadingManager;
		}

		public ServerConfig GetConfig()
		{
			return _config;
		}

		public void SetConfig(ServerConfig config)
		{
			_config = config;
		}

		public HttpVersionResponse GetVersionResponse()
		{
			return _versionResponse;
		}

		public void SetVersionResponse(HttpVersionResponse versionResponse)
		{
			_versionResponse = versionResponse;
		}

		public IPlayer GetPlayer()
		{
			return _player;
		}

		public void SetPlayer(IPlayer player)
		{
			_player = player;
		}

		public IPlatformUserData GetPlatformUserData()
		{
			return _platformUserData;
		}

		public void SetPlatformUserData(IPlatformUserData platformUserData)
		{
			_platformUserData = platformUserData;
		}

		/// <summary>
		/// Tells the game to load the molds as soon as the sequence allows.
		/// </summary>
		public void PreemptMoldLoading()
		{
			_moldLoadingPreempted = true;
		}

		public bool IsMoldLoadingPreempted()
		{
			return _moldLoadingPreempted;
		}
	}
}
