using System.IO;
using BelsaNex.ClientFramework.Utils;
using LitJson;

namespace BelsaNex.ClientUnity.Config.Client
{
	/// <summary>
	/// The client's saved config: the versions of the data it holds, kept as JSON in the data
	/// store so the next launch updates only what changed.
	/// </summary>
	public class ConfigFile
	{
		/// <summary>
		/// A property, as LitJson would try to set a static field when it reads the file back.
		/// </summary>
		public static string ConfigFileName { get { return "client_config.json"; } }

		public string AppVersion { get; set; }
		public string SchemaVersion { get; set; }
		public string LanguageVersion { get; set; }
		public string MoldVersion { get; set; }

		/// <summary>
		/// The language the user chose; null for the system's.
		/// </summary>
		public string LanguageCode { get; set; }

		/// <summary>
		/// A version from the version reply as the text kept here.
		/// </summary>
		public static string GetJsonVersionString(JsonData version)
		{
			return version == null ? null : version.ToString();
		}

		public static void Save(ConfigFile config, string path)
		{
			File.WriteAllText(path, JsonMapper.ToJson(config));
		}

		/// <summary>
		/// Null when no config was saved at the path or it can't be read.
		/// </summary>
		public static ConfigFile Load(string path)
		{
			return File.Exists(path) ? JsonUtils.ConvertToObject<ConfigFile>(FileUtils.ReadTextFile(path)) : null;
		}
	}
}
