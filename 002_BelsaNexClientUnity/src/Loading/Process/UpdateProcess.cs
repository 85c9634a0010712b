/*
 * Loading step that downloads the updated data files named by the version response and extracts
 * them. Execute checks the stored version response, then DetermineFilesToUpdate runs on the thread
 * pool. When the config's MD5 flag is set, the .md5 files are fetched first, and both success and
 * failure of that download set lead to PrepareDownloads. Each downloaded file is checked against
 * its .md5 hash and gzip-extracted on a pool thread. Results return to the main thread through
 * MessageQueue, and completing saves new version numbers to the config file only when files were
 * downloaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientFramework.Net;
using BelsaNex.ClientFramework.Net.Http;
using BelsaNex.ClientFramework.Net.Http.Common;
using BelsaNex.ClientFramework.Threading.Messaging;
using BelsaNex.ClientFramework.Utils;
using BelsaNex.ClientUnity.Common;
using BelsaNex.ClientUnity.Config.Client;
using BelsaNex.ClientUnity.Loading.Response;

namespace BelsaNex.ClientUnity.Loading.Process
{
	public class UpdateProcess : AbstractLoadingProcess
	{
		private HttpVersionResponse _version;
		private LoadingStateData _state;

		#region implemented abstract members of LoadingProcess

		public override void Execute(LoadingStateData state)
		{
			_state = state;

			var version = _state.GetVersionResponse();
			if(!ValidateVersionResponse(version))
			{
				FrameworkLogger.Error("Invalid version response");

				Abort();
				return;
			}

			_version = version;

			// If the thread pool refuses the work item, the work runs inline on the current
			// thread.
			if(!ThreadPool.QueueUserWorkItem(DetermineFilesToUpdate))
			{
				DetermineFilesToUpdate(null);
			}
		}

		private void DetermineFilesToUpdate(object threadState)
		{
			var gameManager = _state.loadingManager.GetGameManager();
			var config = gameManager.ConfigFile;

			if(LoadingUtils.ValidateMd5Flag(_state.GetConfig()))
			{
				var md5Files = LoadingUtils.GetFilesToUpdate(_version, gameManager.GetGameInformationProvider(), _state.GetConfig(), config, true);
				DownloadMd5Files(md5Files);
			}
			else
			{
				PrepareDownloads();
			}
		}

		private void PrepareDownloads()
		{
			var gameManager = _state.loadingManager.GetGameManager();
			var config = gameManager.ConfigFile;

			var filesToUpdate = LoadingUtils.GetFilesToUpdate(_version, gameManager.GetGameInformationProvider(), _state.GetConfig(), config, false);
			// Entries whose URI yields no filename are dropped, because each download is saved
			// under that filename in the data store.
			ValidateFilesToUpdate(filesToUpdate);

			DownloadFiles(filesToUpdate);
		}

		private void ValidateFilesToUpdate(List<Uri> filesToUpdate)
		{
			// Walks backwards so that RemoveAt does not shift entries that have not been visited
			// yet.
			for(int i = filesToUpdate.Count - 1; i >= 0; i--)
			{
				var uri = filesToUpdate[i];
				var filename = FileUtils.GetFileNameFromUri(uri);

				if(string.IsNullOrEmpty(filename))
				{
					FrameworkLogger.Warning("Filename was missing for uri: " + uri);
					filesToUpdate.RemoveAt(i);
				}
			}
		}

		private void DownloadMd5Files(List<Uri> md5Files)
		{
			// No MD5 files to fetch means the step goes straight to the data files.
			if(md5Files == null || md5Files.Count <= 0)
			{
				PrepareDownloads();
				return;
			}

			var downloadSet = new HttpDownloadSet(CreateDownloads(md5Files));
			downloadSet.DownloadsCompleted += Md5Completed;
			// Failure goes to the same handler, so MD5 files that fail to download do not stop the
			// update.
			downloadSet.DownloadsFailed += Md5Completed;

			downloadSet.Run();
		}

		private void DownloadFiles(List<Uri> filesToUpdate)
		{
			if(filesToUpdate == null || filesToUpdate.Count <= 0)
			{
				// With nothing to download, the step completes without saving the config, through
				// the main thread.
				MessageQueue.Invoke(CompleteNoUpdateOnMainThread);
				return;
			}

			var downloadSet = new HttpDownloadSet(CreateDownloads(filesToUpdate));
			downloadSet.DownloadsCompleted += DownloadsCompleted;
			// A failed data download aborts directly from the handler rather than through
			// MessageQueue.
			downloadSet.DownloadsFailed += DownloadsFailed;

			downloadSet.Run();
		}

		private void Md5Completed(object sender, EventArgs e)
		{
			if(!ThreadPool.QueueUserWorkItem((state) => { PrepareDownloads(); }))
			{
				PrepareDownloads();
			}
		}

		private void DownloadsCompleted(object sender, EventArgs e)
		{
			// The download set travels as the work-item state, and to the inline fallback.
			if(!ThreadPool.QueueUserWorkItem(ExtractDownloads, sender))
			{
				ExtractDownloads(sender);
			}
		}

		private void ExtractDownloads(object state)
		{
			var downloadSet = state as HttpDownloadSet;

			if(downloadSet != null)
			{
				var filesDownloaded = downloadSet.DownloadedFiles;
				var count = filesDownloaded.Count;
				for(int i = 0; i < count; i++)
				{
					var downloaded = filesDownloaded[i];
					// The first file that fails its hash check or extraction aborts the whole
					// step, and later files are not processed.
					if(!ValidateMd5(downloaded))
					{
						MessageQueue.Invoke(AbortOnMainThread, "MD5 does not match for path: " + downloaded);
						return;
					}

					if(!ZipUtils.ExtractGZipToJsonFile(downloaded))
					{
						MessageQueue.Invoke(AbortOnMainThread, "Failed to unzip");
						return;
					}
				}

				MessageQueue.Invoke(CompleteOnMainThread);
			}
			else
			{
				// A sender that is not an HttpDownloadSet aborts the step with no message.
				MessageQueue.Invoke(AbortOnMainThread);
			}
		}

		private void AbortOnMainThread(object sender, System.EventArgs e)
		{
			if (sender is string)
			{
				FrameworkLogger.Error((string)sender);
			}

			Abort();
		}

		private void CompleteNoUpdateOnMainThread(object sender, EventArgs e)
		{
			Complete(false);
		}

		private void CompleteOnMainThread(object sender, EventArgs e)
		{
			Complete(true);
		}

		private bool ValidateMd5(string path)
		{
			// With the MD5 flag off, or with no .md5 file next to the download, the file is
			// accepted without a hash check.
			if(!LoadingUtils.ValidateMd5Flag(_state.GetConfig()))
			{
				return true;
			}

			var hashPath = path + ".md5";
			if(!File.Exists(hashPath))
			{
				return true;
			}

			// Only the first line of the .md5 file is used. It is compared, ignoring case, with
			// the MD5 of the downloaded file's bytes.
			var encodedHash = new FastStringReader(FileUtils.ReadTextFile(hashPath)).ReadLine();
			var hash = CryptoUtils.GetMd5Hash(FileUtils.ReadFile(path));

			// The caller aborts on the main thread when this gives false.
			if(hash == null || !hash.Equals(encodedHash, StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}

			return true;
		}

		private void DownloadsFailed(object sender, EventArgs e)
		{
			Abort();
		}

		private HttpDownload[] CreateDownloads(List<Uri> filesToUpdate)
		{
			var count = filesToUpdate.Count;
			var downloads = new HttpDownload[count];
			for(int i = 0; i < count; i++)
			{
				var fileUri = filesToUpdate[i];
				var filename = FileUtils.GetFileNameFromUri(fileUri);

				var gameManager = _state.loadingManager.GetGameManager();
				var networkHandler = gameManager.GetNetworkHandler();
				// Each download is saved to the data store path for its URI's filename, using the
				// network handler's HTTP handler.
				downloads[i] = new HttpDownload(networkHandler.httpHandler, new HttpRequestData(fileUri.AbsoluteUri), gameManager.GetGameInformationProvider().GetDataStorePath(filename));
			}

			return downloads;
		}

		private bool ValidateVersionResponse(HttpVersionResponse version)
		{
			if(version == null || version.version == null)
			{
				return false;
			}

			return true;
		}

		public override void Abort()
		{
			Cleanup();

			base.Abort();
		}

		private void Cleanup()
		{
			_state = null;
		}

		/// <summary>
		/// UpdateConfig and PreemptMoldLoading both read _state, so Cleanup runs only after
		/// Complete.
		/// </summary>
		protected void Complete(bool updated)
		{
			if(updated)
			{
				UpdateConfig ();
			}

			_state.PreemptMoldLoading();

			Complete();
			Cleanup();
		}

		private void UpdateConfig()
		{
			var gameManager = _state.loadingManager.GetGameManager();
			var config = gameManager.ConfigFile;
			// A missing config is created and set on the game manager before the versions are
			// written into it.
			if(config == null)
			{
				config = new ConfigFile();
				gameManager.ConfigFile = config;
			}

			config.AppVersion = _version.version;
			// The schema, language and mold versions are stored as strings from
			// GetJsonVersionString, and the config is then saved to the data store.
			config.SchemaVersion = ConfigFile.GetJsonVersionString(_version.schema);
			config.LanguageVersion = ConfigFile.GetJsonVersionString(_version.language);
			config.MoldVersion = ConfigFile.GetJsonVersionString(_version.molds);

			var configFilePath = gameManager.GetGameInformationProvider().GetDataStorePath(ConfigFile.ConfigFileName);
			ConfigFile.Save(config, configFilePath);
		}

		public override LoadingState GetState()
		{
			return LoadingState.Update;
		}

		public override int GetMaxRetries()
		{
			return 1;
		}

		#endregion
	}
}
