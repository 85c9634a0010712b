namespace BelsaNex.ClientUnity.Data
{
	/// <summary>
	/// A piece of game data and the type and subtype it is known by.
	/// </summary>
	public class GameData
	{
		public readonly string type;
		public readonly string subtype;

		public GameData(string type, string subtype)
		{
			this.type = type;
			this.subtype = subtype;
		}
	}
}
