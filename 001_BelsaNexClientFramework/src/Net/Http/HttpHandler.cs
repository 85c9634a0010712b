using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using BelsaNex.ClientFramework.Net.Http.Common;

namespace BelsaNex.ClientFramework.Net.Http
{
	/// <summary>
	/// Sends queued requests one after another on a worker thread: a POST of postData where there
	/// is one, else a GET. Each outcome goes to requestData.HandleResponse.
	/// </summary>
	public class HttpHandler : IHttpHandler
	{
		private readonly BlockingCollection<HttpRequestData> requests = new BlockingCollection<HttpRequestData>();
		private readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		public HttpHandler()
		{
			new Thread(Run) { IsBackground = true, Name = "HttpHandler" }.Start();
		}

		public void QueueHttpRequest(HttpRequestData requestData)
		{
			requests.Add(requestData);
		}

		private void Run()
		{
			foreach (var requestData in requests.GetConsumingEnumerable())
			{
				requestData.HandleResponse(Send(requestData));
			}
			client.Dispose();
		}

		private HttpResponse Send(HttpRequestData requestData)
		{
			using (var timeout = new CancellationTokenSource(requestData.timeout))
			{
				try
				{
					var message = new HttpRequestMessage(requestData.postData == null ? HttpMethod.Get : HttpMethod.Post, requestData.GetUri());
					if (requestData.postData != null)
					{
						message.Content = new ByteArrayContent(requestData.postData);
						message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
					}

					// The body is read within the same timeout as the status line.
					using (var reply = client.SendAsync(message, timeout.Token).Result)
					{
						if (!reply.IsSuccessStatusCode)
						{
							return new HttpResponse(NetworkResult.Error, null, "HTTP " + (int)reply.StatusCode + " for " + requestData.uri);
						}

						return new HttpResponse(NetworkResult.Success, reply.Content.ReadAsByteArrayAsync().Result);
					}
				}
				catch (Exception ex)
				{
					if (timeout.IsCancellationRequested)
					{
						return new HttpResponse(NetworkResult.TimedOut, ex, "Timed out: " + requestData.uri);
					}

					return new HttpResponse(NetworkResult.Error, ex, ex.Message);
				}
			}
		}

		/// <summary>
		/// The worker ends once the requests already queued are sent.
		/// </summary>
		public void Dispose()
		{
			requests.CompleteAdding();
		}
	}
}
