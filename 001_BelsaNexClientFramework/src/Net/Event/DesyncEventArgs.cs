/*
 * Event data for a desync: the error, whether reload must be immediate, and a seconds count that,
 * unlike the other two fields, stays writable.
 */
using System;
using BelsaNex.ClientFramework.Net.Common;

namespace BelsaNex.ClientFramework.Net.Event
{
	public class DesyncEventArgs : EventArgs
	{
		public readonly Error error;
		public readonly bool forceInstantReload;
		public int secondsRemaining;

		public DesyncEventArgs(Error error, bool forceInstantReload, int secondsRemaining)
		{
			this.error = error;
			this.forceInstantReload = forceInstantReload;
			this.secondsRemaining = secondsRemaining;
		}
	}
}
