using System.Collections.Generic;

namespace BelsaNex.ClientFramework.Net.Command
{
	/// <summary>
	/// The requests sent and not yet answered, by request id. Safe to use from any thread.
	/// </summary>
	public class NetCommandRequestQueue
	{
		private readonly Dictionary<int, NetCommandRequest> requests = new Dictionary<int, NetCommandRequest>();

		public void Add(NetCommandRequest request)
		{
			lock (requests)
			{
				requests[request.requestId] = request;
			}
		}

		public void Remove(NetCommandRequest request)
		{
			lock (requests)
			{
				requests.Remove(request.requestId);
			}
		}

		public NetCommandRequest GetByRequestId(int requestId)
		{
			lock (requests)
			{
				NetCommandRequest request;
				return requests.TryGetValue(requestId, out request) ? request : null;
			}
		}
	}
}
