/*
 * Collects shared path-segment strings for server areas, each wrapped in leading and trailing
 * slashes so it can be joined to a following name without adding separators.
 */
namespace BelsaNex.ClientFramework.Net.Common
{
	public static class CommandInterface
	{
		/// <summary>
		/// These are static readonly rather than const, so their values are read at runtime and are
		/// not copied into assemblies that reference them.
		/// </summary>
		public static readonly string Event = "/event/";
		public static readonly string Auth = "/auth/";
		public static readonly string Carrier = "/carrier/";
		public static readonly string City = "/city/";
		public static readonly string Player = "/player/";
		public static readonly string Structure = "/structure/";
		public static readonly string Research = "/research/";
		public static readonly string Hero = "/hero/";
		public static readonly string Alliance = "/alliance/";
		public static readonly string Cache = "/cache/";
		public static readonly string Mission = "/mission/";
		public static readonly string Objective = "/objective/";
		public static readonly string Realm = "/realm/";
		public static readonly string March = "/march/";
		public static readonly string Challenge = "/challenge/";
		public static readonly string Channel = "/channel/";
	}
}
