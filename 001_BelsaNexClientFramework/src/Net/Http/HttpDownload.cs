/*
 * Downloads one request's body to a file: Run hooks the reply handler onto the request and queues
 * it with the HTTP handler, and the reply either writes savePath and raises DownloadCompleted, or
 * is logged and raises DownloadFailed.
 */
using System;
using System.IO;
using BelsaNex.ClientFramework.Net.Http.Common;

namespace BelsaNex.ClientFramework.Net.Http
{
	/// <summary>
	/// Fetches one URI and saves the body at savePath. The events are raised on the thread that
	/// processes the message queue.
	/// </summary>
	public class HttpDownload
	{
		public event EventHandler DownloadCompleted;
		public event EventHandler DownloadFailed;

		public readonly string savePath;

		private readonly IHttpHandler httpHandler;
		private readonly HttpRequestData requestData;

		public HttpDownload(IHttpHandler httpHandler, HttpRequestData requestData, string savePath)
		{
			this.httpHandler = httpHandler;
			this.requestData = requestData;
			this.savePath = savePath;
		}

		public void Run()
		{
			// The handler is attached before queueing, so even a reply that arrives at once
			// reaches it.
			requestData.ResponseEvent += ResponseReceived;
			httpHandler.QueueHttpRequest(requestData);
		}

		private void ResponseReceived(object sender, EventArgs e)
		{
			var response = ((HttpEventArgs)e).response;
			if (response.Result == NetworkResult.Success)
			{
				try
				{
					File.WriteAllBytes(savePath, response.Data);
					Raise(DownloadCompleted);
					// Returning here keeps a saved download from also raising DownloadFailed,
					// while a write error falls through to it.
					return;
				}
				catch (Exception ex)
				{
					NetLogger.Error("Unable to save " + savePath + ": " + ex.Message);
				}
			}
			else
			{
				NetLogger.Error("Download failed (" + response.Result + "): " + requestData.uri);
			}

			Raise(DownloadFailed);
		}

		private void Raise(EventHandler handler)
		{
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
