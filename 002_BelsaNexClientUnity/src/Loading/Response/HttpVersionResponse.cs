using LitJson;

namespace BelsaNex.ClientUnity.Loading.Response
{
	/// <summary>
	/// The version reply: the app version, and the versions of the schema, language and molds
	/// data files.
	/// </summary>
	public class HttpVersionResponse
	{
		public readonly string version;
		public readonly JsonData schema;
		public readonly JsonData language;
		public readonly JsonData molds;

		public HttpVersionResponse(JsonData json)
		{
			var data = json.Get("data");
			version = data.Get("version").GetString();
			schema = data.Get("schema");
			language = data.Get("language");
			molds = data.Get("molds");
		}
	}
}
