/*
 * Event data that pairs a NetCommandRequest with a NetCommandProtocol; the constructor stores both
 * through their property setters.
 */
using System;
using BelsaNex.ClientFramework.Net.Command;

namespace BelsaNex.ClientFramework.Net.Event
{
	public class NetRequestEventArgs : EventArgs
	{
		private NetCommandRequest request;
		public NetCommandRequest Request
		{
			set { request = value; }
		}

		private NetCommandProtocol protocol;
		public NetCommandProtocol Protocol
		{
			set { protocol = value; }
		}

		public NetRequestEventArgs(NetCommandRequest request, NetCommandProtocol protocol)
		{
			Request = request;
			Protocol = protocol;
		}
	}
}
