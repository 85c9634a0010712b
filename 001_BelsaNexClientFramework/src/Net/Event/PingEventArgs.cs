/*
 * Event data holding one boolean ping flag, fixed at construction.
 */
using System;

namespace BelsaNex.ClientFramework.Net.Event
{
	public class PingEventArgs : EventArgs
	{
		public readonly bool ping;
		
		public PingEventArgs(bool ping)
		{
			this.ping = ping;
		}
	}
}
