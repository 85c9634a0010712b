/*
 * Holds a named network command with a changeable parameter string, and reports its outcome by
 * raising ResponseReceived or ResponseFailed through MessageQueue with the request as sender.
 * OnResponse raises the event first and then sets the answered flag. ClearEvents detaches every
 * subscriber from both events, so later outcomes notify nobody.
 */
using BelsaNex.ClientFramework.Threading.Messaging;
using System;

namespace BelsaNex.ClientFramework.Net.Command
{
	public class NetCommand
	{
		public event EventHandler ResponseReceived;
		public event EventHandler ResponseFailed;

		private readonly string command;

		private string @params;
		
		public string Command {
			get {
				return command;
			}
		}
		
		public string Params {
			get {
				return @params;
			} set {
				@params = value;
			}
		}

		public IPrerequisite Prerequisite
		{
			get; set;
		}

		public bool RecoverableSyncError
		{
			get; set;
		}
		
		private bool responseReceived;
		public bool IsResponseReceived {
			set { responseReceived = value; }
		}

		/// <summary>
		/// Uses null params and turns recoverable sync errors off.
		/// </summary>
		public NetCommand(string command) : this(command, null, false)
		{
			
		}

		public NetCommand(string command, string @params, bool recoverSyncError = false)
		{
			this.command = command;
			this.@params = @params;
			this.RecoverableSyncError = recoverSyncError;
			this.IsResponseReceived = false;
		}

		public void OnFailure(NetCommandRequest request)
		{
			MessageQueue.Invoke(ResponseFailed, request, null);
		}

		public void OnResponse(NetCommandRequest request)
		{
			MessageQueue.Invoke(ResponseReceived, request, null);
			IsResponseReceived = true;
		}

		/// <summary>
		/// Setting both events to null is allowed only inside this class, which is why detaching
		/// happens here.
		/// </summary>
		public void ClearEvents()
		{   
			ResponseReceived = null;
			ResponseFailed = null;
		}
	}
}
