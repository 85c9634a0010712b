/*
 * Runs the SDK init processes supplied by the game information provider one at a time, in list
 * order. Each finished sub-process triggers ProcessNext, which takes the head of the list and
 * executes it. An empty or null list completes the step, and an abort from any sub-process aborts
 * the whole step. The provider is cast directly to ISDKInitProcessProvider, so it must implement
 * that interface.
 */
using System.Collections.Generic;
using BelsaNex.ClientFramework.Log;
using BelsaNex.ClientUnity.Core;

namespace BelsaNex.ClientUnity.Loading.Process
{
	public class SDKInitProcess : AbstractLoadingProcess
	{
		private ISDKInitProcess 			_currentProcess;
		private LoadingStateData 		_state;
		private List<ISDKInitProcess>	_processes;

		#region implemented abstract members of LoadingProcess

		public override void Execute(LoadingStateData state)
		{
			_state = state;

			var gameManager = state.loadingManager.GetGameManager();
			var processProvider = (ISDKInitProcessProvider)gameManager.GetGameInformationProvider();

			_processes = processProvider.GetSDKInitProcesses();
			if(_processes == null)
			{
				FrameworkLogger.Warning("No SDK init processes present, skipping SDK Init");
				Complete();

				return;
			}

			ProcessNext();
		}

		private void ProcessNext()
		{
			var currentProcess = GetNextProcess();
			_currentProcess = currentProcess;

			if(currentProcess == null)
			{
				Complete();

				return;
			}

			// Handlers are attached to each sub-process before it runs, so a sub-process that
			// finishes synchronously inside Execute is still seen.
			currentProcess.LoadingAborted += OnSDKAbort;
			currentProcess.LoadingComplete += OnSDKComplete;

			currentProcess.Execute(_state);
		}

		private void OnSDKAbort(bool critical)
		{
			// Before aborting, both handlers are detached from the failed sub-process and its type
			// is logged.
			if(_currentProcess != null)
			{
				_currentProcess.LoadingAborted -= OnSDKAbort;
				_currentProcess.LoadingComplete -= OnSDKComplete;

				FrameworkLogger.Error("SDK process failed: " + _currentProcess.GetType());
			}
			else
			{
				FrameworkLogger.Error("SDK process failed");
			}

			Abort();
		}

		/// <summary>
		/// The result is ignored; each completion simply starts the next sub-process.
		/// </summary>
		private void OnSDKComplete(object result)
		{
			ProcessNext();
		}

		public override void Abort()
		{
			_state = null;

			base.Abort();
		}

		protected override void Complete()
		{
			_state = null;

			base.Complete();
		}

		private ISDKInitProcess GetNextProcess()
		{
			if(_processes == null || _processes.Count == 0)
			{
				return null;
			}

			var next = _processes[0];
			// Removing the head changes the list the provider returned, so the list is used up as
			// the step advances.
			_processes.RemoveAt(0);

			return next;
		}

		public override LoadingState GetState()
		{
			return LoadingState.SDKInit;
		}

		public override int GetMaxRetries()
		{
			return 3;
		}

		#endregion
	}
}
