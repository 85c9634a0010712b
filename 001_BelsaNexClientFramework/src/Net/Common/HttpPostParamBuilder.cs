/*
 * Builds a query-style parameter string by appending percent-escaped key=value pairs joined by
 * '&'; ToString returns the text gathered so far.
 */
using System;
using System.Text;

namespace BelsaNex.ClientFramework.Net.Common
{
	public class HttpPostParamBuilder
	{
		private readonly StringBuilder builder;

		public HttpPostParamBuilder()
		{
			builder = new StringBuilder();
		}

		public void AddParam(string key, long value)
		{
			AddParam(key, value.ToString());
		}

		public void AddParam(string key, int value)
		{
			AddParam(key, value.ToString());
		}

		public void AddParam(string key, string value)
		{
			// The separator goes only between pairs; e.g. AddParam("a", 1) then AddParam("b", "x
			// y") gives a=1&b=x%20y.
			if (builder.Length != 0) {
				builder.Append('&');
			}
			
			builder.Append(Uri.EscapeDataString(key));
			builder.Append('=');
			builder.Append(Uri.EscapeDataString(value));
		}

		public override string ToString()
		{
			return builder.ToString();
		}
	}
}
