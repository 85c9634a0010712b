/*
 * Event data carrying a NetworkStream to subscribers in a read-only field that is set at
 * construction.
 */
using System;
using System.Net.Sockets;

namespace BelsaNex.ClientFramework.Net.Event
{
	public class TcpConnectedEventArgs : EventArgs
	{
		public readonly NetworkStream networkStream;
		
		public TcpConnectedEventArgs(NetworkStream networkStream)
		{
			this.networkStream = networkStream;
		}
	}
}
