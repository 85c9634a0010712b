using BelsaNex.ClientFramework.Log;

namespace BelsaNex.ClientFramework.Net
{
	/// <summary>
	/// FrameworkLogger under the name the network code uses.
	/// </summary>
	public static class NetLogger
	{
		public static void Error(string message)
		{
			FrameworkLogger.Error(message);
		}

		public static void Warning(string message)
		{
			FrameworkLogger.Warning(message);
		}
	}
}
