using LitJson;

namespace BelsaNex.ClientUnity.Config.Server
{
	/// <summary>
	/// The server's config reply: where the data files are, and whether their .md5 files are
	/// checked.
	/// </summary>
	public class ServerConfig
	{
		/// <summary>
		/// The data address, absolute or relative to the network destination.
		/// </summary>
		public string dataUrl;
		public bool md5;

		/// <summary>
		/// Null for a reply without data.data_url.
		/// </summary>
		public static ServerConfig TryParse(JsonData json)
		{
			var data = json.Get("data");
			var dataUrl = data.Get("data_url").GetString();
			if(dataUrl == null)
			{
				return null;
			}

			return new ServerConfig { dataUrl = dataUrl, md5 = data.Get("md5").GetBoolean() };
		}
	}
}
