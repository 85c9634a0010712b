/*
 * Compares NetCommandProtocol values with == and uses each value's integer cast as its hash, for
 * collections keyed by protocol.
 */
using System.Collections.Generic;

namespace BelsaNex.ClientFramework.Net.Command
{
	public class NetProtocolComparer : IEqualityComparer<NetCommandProtocol>
	{
		public bool Equals(NetCommandProtocol x, NetCommandProtocol y)
		{
			return x == y;
		}

		public int GetHashCode(NetCommandProtocol protocol)
		{
			return (int) protocol;
		}
	}
}
