using System;
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientUnity.Core;

namespace BelsaNex.ClientUnity.Loading
{
	/// <summary>
	/// The start of the loading sequence: runs the game's steps one after another on one
	/// LoadingStateData. An aborted step that is retryable runs again up to its GetMaxRetries;
	/// a critical abort, or one past the retries, fails the sequence.
	/// </summary>
	public class LoadingManager
	{
		public event Action LoadingCompleted;
		public event Action<LoadingState> LoadingFailed;

		private readonly IGameManager _gameManager;
		private readonly ILoadingProcess[] _processes;
		private LoadingStateData _state;
		private ILoadingProcess _current;
		private int _index;
		private int _retries;

		public LoadingManager(IGameManager gameManager, params ILoadingProcess[] processes)
		{
			_gameManager = gameManager;
			_processes = processes;
		}

		public IGameManager GetGameManager()
		{
			return _gameManager;
		}

		public LoadingStateData GetStateData()
		{
			return _state;
		}

		/// <summary>
		/// Runs the sequence from its first step on a new LoadingStateData, leaving a step that
		/// is still running.
		/// </summary>
		public void Start()
		{
			Detach();
			_state = new LoadingStateData(this);
			_index = 0;
			_retries = 0;
			Run(false);
		}

		public void Reload()
		{
			FrameworkLogger.Warning("Reloading the loading sequence");
			Start();
		}

		private void Run(bool retry)
		{
			if(_index >= _processes.Length)
			{
				if(LoadingCompleted != null)
				{
					LoadingCompleted();
				}

				return;
			}

			_current = _processes[_index];
			_current.LoadingComplete += ProcessCompleted;
			_current.LoadingAborted += ProcessAborted;

			if(retry)
			{
				((IRetryable<LoadingStateData>)_current).Retry(_state);
			}
			else
			{
				_current.Execute(_state);
			}
		}

		private void ProcessCompleted(object result)
		{
			Detach();
			_index++;
			_retries = 0;
			Run(false);
		}

		private void ProcessAborted(bool critical)
		{
			var process = Detach();
			var retryable = process as IRetryable<LoadingStateData>;
			if(!critical && retryable != null && _retries < retryable.GetMaxRetries())
			{
				_retries++;
				FrameworkLogger.Warning("Retrying " + process.GetState() + ", retry " + _retries);
				Run(true);

				return;
			}

			FrameworkLogger.Error("Loading failed at " + process.GetState());
			if(LoadingFailed != null)
			{
				LoadingFailed(process.GetState());
			}
		}

		private ILoadingProcess Detach()
		{
			var process = _current;
			if(process != null)
			{
				process.LoadingComplete -= ProcessCompleted;
				process.LoadingAborted -= ProcessAborted;
				_current = null;
			}

			return process;
		}
	}
}
