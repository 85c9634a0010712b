using System;
using System.Collections.Generic;
using System.IO;
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientUnity.Config.Client;
using BelsaNex.ClientUnity.Config.Server;
using BelsaNex.ClientUnity.Loading.Response;

namespace BelsaNex.ClientUnity.Common
{
	public static class LoadingUtils
	{
		private static readonly string[] DataFiles = { "schema", "language", "molds" };

		public static bool ValidateMd5Flag(ServerConfig config)
		{
			return config != null && config.md5;
		}

		/// <summary>
		/// The data files whose version in the reply differs from the saved config, or whose
		/// unzipped .json is missing from the data store, as URIs of name.gz under the server
		/// config's data address; with md5, the URIs of their name.gz.md5 files.
		/// </summary>
		public static List<Uri> GetFilesToUpdate(HttpVersionResponse version, IGameInformationProvider informationProvider, ServerConfig serverConfig, ConfigFile configFile, bool md5)
		{
			var files = new List<Uri>();
			if(serverConfig == null)
			{
				FrameworkLogger.Error("No server config, so no data address to update from");
				return files;
			}

			var dataAddress = new Uri(new Uri(informationProvider.GetServerEnvironment().GetNetworkDestination()), serverConfig.dataUrl);
			var versions = new[] { version.schema, version.language, version.molds };
			var saved = configFile == null ? new string[DataFiles.Length] : new[] { configFile.SchemaVersion, configFile.LanguageVersion, configFile.MoldVersion };
			for(int i = 0; i < DataFiles.Length; i++)
			{
				if(saved[i] == ConfigFile.GetJsonVersionString(versions[i]) && File.Exists(informationProvider.GetDataStorePath(DataFiles[i] + ".json")))
				{
					continue;
				}

				files.Add(new Uri(dataAddress, DataFiles[i] + (md5 ? ".gz.md5" : ".gz")));
			}

			return files;
		}
	}
}
