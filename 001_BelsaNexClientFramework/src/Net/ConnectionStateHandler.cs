namespace BelsaNex.ClientFramework.Net
{
	/// <summary>
	/// Tells whether the client may use its TCP connection.
	/// </summary>
	public class ConnectionStateHandler
	{
		private bool tcpEnabled = true;

		public bool IsTcpEnabled()
		{
			return tcpEnabled;
		}

		public void DisableTcp()
		{
			tcpEnabled = false;
		}
	}
}
