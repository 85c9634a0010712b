using System;
using System.Threading;

namespace BelsaNex.ClientUnity.Loading.Process
{
	public partial class RetrieveConfigProcess
	{
		/// <summary>
		/// The reply is parsed off the main thread, or inline where the pool takes no work.
		/// </summary>
		private void HttpResponseReceived(object sender, EventArgs e)
		{
			if(!ThreadPool.QueueUserWorkItem(ParseResponse, e))
			{
				ParseResponse(e);
			}
		}
	}
}
