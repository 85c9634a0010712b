/*
 * Immutable record of the target server type, network destination, asset bundle extension and
 * version, exposed through the IServerEnvironment getters. Any server type other than Live counts
 * as a development environment.
 */
namespace BelsaNex.ClientFramework.Net.Common
{
	public class ServerEnvironment : IServerEnvironment
	{
		private readonly ServerType serverType;
		private readonly string networkDestination;
		private readonly string assetBundleExtension;
		private readonly string version;

		public ServerEnvironment(ServerType serverType, string networkDestination, string assetBundleExtension, string version)
		{
			this.serverType = serverType;
			this.networkDestination = networkDestination;
			this.assetBundleExtension = assetBundleExtension;
			this.version = version;

			// An empty version is only logged, not rejected; on Live, GetClientVersion would then
			// return just "v".
			if (string.IsNullOrEmpty(version))
			{
				NetLogger.Warning("Server Environment Version is null or empty: " + version);
			}
		}

		public ServerType GetServerType()
		{
			return serverType;
		}

		public string GetNetworkDestination()
		{
			return networkDestination;
		}

		public string GetAssetBundleExtension()
		{
			return assetBundleExtension;
		}

		public bool IsDevEnvironment()
		{
			return serverType != ServerType.Live;
		}

		public string GetClientVersion()
		{
			// Only Live reports the real version; e.g. version "1.4.2" gives "v1.4.2", and every
			// other server type gives "dev".
			if (serverType == ServerType.Live)
			{
				return "v" + version;
			}

			return "dev";
		}
	}
}
