/*
 * Describes one HTTP request by URI, optional POST body and timeout. It reports the outcome by
 * raising ResponseEvent through MessageQueue, with itself as sender and the response wrapped in
 * HttpEventArgs.
 */
using System;
using BelsaNex.ClientFramework.Threading.Messaging;

namespace BelsaNex.ClientFramework.Net.Http.Common
{
	public class HttpRequestData
	{
		/// <summary>
		/// Used by the two shorter constructors when no timeout is given.
		/// </summary>
		private static readonly int DefaultNetworkTimeout = 10000;

		public readonly string uri;
		public readonly byte[] postData;
		public int timeout;

		public event EventHandler ResponseEvent;

		public HttpRequestData(string uri) : this(uri, null, DefaultNetworkTimeout)
		{
		}

		public HttpRequestData(string uri, byte[] postData) : this(uri, postData, DefaultNetworkTimeout)
		{
		}

		public HttpRequestData(string uri, byte[] postData, int timeout)
		{
			this.uri = uri;
			this.postData = postData;
			this.timeout = timeout;
		}

		public void HandleResponse(HttpResponse response)
		{
			MessageQueue.Invoke(ResponseEvent, this, new HttpEventArgs(response));
		}

		/// <summary>
		/// A new Uri is built on each call, so a malformed uri string throws UriFormatException
		/// here rather than at construction.
		/// </summary>
		public Uri GetUri()
		{
			return new Uri(uri);
		}
	}
}
