using System.Globalization;
using BelsaNex.ClientUnity.Config.Client;

namespace BelsaNex.ClientUnity.Localization
{
	public static class LanguageUtils
	{
		/// <summary>
		/// The language the user chose, kept in the config file, else the system's.
		/// </summary>
		public static string GetUserLanguageCode(ConfigFile configFile)
		{
			if(configFile != null && !string.IsNullOrEmpty(configFile.LanguageCode))
			{
				return configFile.LanguageCode;
			}

			return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		}
	}
}
