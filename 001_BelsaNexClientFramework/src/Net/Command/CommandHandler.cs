namespace BelsaNex.ClientFramework.Net.Command
{
	/// <summary>
	/// Sends commands and keeps each request until its reply is handled.
	/// </summary>
	public class CommandHandler
	{
		private readonly NetCommandRequestQueue requestQueue = new NetCommandRequestQueue();

		public NetCommandRequestQueue GetRequestQueue()
		{
			return requestQueue;
		}
	}
}
