using System;
using System.Collections.Generic;

namespace BelsaNex.ClientFramework.Net.Http
{
	/// <summary>
	/// Runs downloads together: DownloadsCompleted once every one is saved, or DownloadsFailed once
	/// at the first that fails. The set is the sender of both.
	/// </summary>
	public class HttpDownloadSet
	{
		public event EventHandler DownloadsCompleted;
		public event EventHandler DownloadsFailed;

		public List<string> DownloadedFiles { get; } = new List<string>();

		private readonly HttpDownload[] downloads;
		private bool failed;

		public HttpDownloadSet(HttpDownload[] downloads)
		{
			this.downloads = downloads;
		}

		public void Run()
		{
			foreach (var download in downloads)
			{
				download.DownloadCompleted += DownloadCompleted;
				download.DownloadFailed += DownloadFailed;
				download.Run();
			}
		}

		private void DownloadCompleted(object sender, EventArgs e)
		{
			DownloadedFiles.Add(((HttpDownload)sender).savePath);
			if (!failed && DownloadedFiles.Count == downloads.Length && DownloadsCompleted != null)
			{
				DownloadsCompleted(this, EventArgs.Empty);
			}
		}

		private void DownloadFailed(object sender, EventArgs e)
		{
			if (failed)
			{
				return;
			}

			failed = true;
			if (DownloadsFailed != null)
			{
				DownloadsFailed(this, EventArgs.Empty);
			}
		}
	}
}
