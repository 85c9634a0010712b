/*
 * Event data holding either a binary TcpPacket or a TcpTextPacket. The constructor used decides
 * which one is set, and the other property then returns null.
 */
using System;
using BelsaNex.ClientFramework.Net.Tcp.Packet;

namespace BelsaNex.ClientFramework.Net.Event
{
	public class TcpPacketEventArgs : EventArgs
	{
		public TcpPacket Packet {
			get {
				return bytePacket;
			}
		}

		public TcpTextPacket TextPacket {
			get {
				return textPacket;
			}
		}

		private readonly TcpPacket bytePacket;
		private readonly TcpTextPacket textPacket;

		public TcpPacketEventArgs(TcpPacket packet)
		{
			this.bytePacket = packet;
			this.textPacket = null;
		}

		public TcpPacketEventArgs(TcpTextPacket packet)
		{
			this.bytePacket = null;
			this.textPacket = packet;
		}
	}
}
