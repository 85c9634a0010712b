using System.Globalization;

namespace BelsaNex.ClientUnity.Common
{
	public static class VersionReader
	{
		/// <summary>
		/// A "dev" client passes any server version; otherwise the two must read as the same
		/// number, so server "1.2" matches client "v1.2".
		/// </summary>
		public static bool IsVersionFloatValid(string serverVersion, string clientVersion)
		{
			if(clientVersion == "dev")
			{
				return true;
			}

			float server, client;
			return TryRead(serverVersion, out server) && TryRead(clientVersion, out client) && server == client;
		}

		private static bool TryRead(string version, out float value)
		{
			return float.TryParse(version.TrimStart('v'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}
	}
}
