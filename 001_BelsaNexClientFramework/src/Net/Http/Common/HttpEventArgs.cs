using System;
using BelsaNex.ClientFramework.Utils;

namespace BelsaNex.ClientFramework.Net.Http.Common
{
	/// <summary>
	/// Carries the outcome of one HTTP call to the request's listeners.
	/// </summary>
	public class HttpEventArgs : EventArgs
	{
		public readonly HttpResponse response;

		public HttpEventArgs(HttpResponse response)
		{
			this.response = response;
		}

		/// <summary>
		/// The response's data as text on success; null for any other outcome or other args.
		/// </summary>
		public static string GetText(EventArgs e)
		{
			var args = e as HttpEventArgs;
			if (args == null || args.response == null || args.response.Result != NetworkResult.Success || args.response.Data == null)
			{
				return null;
			}

			return FileUtils.GetString(args.response.Data, 0, args.response.Data.Length);
		}
	}
}
