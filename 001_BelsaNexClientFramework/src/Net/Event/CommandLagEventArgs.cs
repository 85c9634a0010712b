/*
 * Event data holding a single CommandLagEventType in a read-only field.
 */
using System;

namespace BelsaNex.ClientFramework.Net.Event
{
	public class CommandLagEventArgs : EventArgs
	{
		public readonly CommandLagEventType eventType;
		
		public CommandLagEventArgs(CommandLagEventType eventType)
		{
			this.eventType = eventType;
		}
	}
}
