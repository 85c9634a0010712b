using LitJson;

namespace BelsaNex.ClientUnity.Data
{
	/// <summary>
	/// Base of the game data molds, known by the name each gives this constructor. A mold reads
	/// itself key by key from a JSON object.
	/// </summary>
	public abstract class JsonGameMold
	{
		public readonly string moldName;

		/// <summary>
		/// True when parsed from the molds file; nested molds are parsed with the same flag.
		/// </summary>
		public bool isMold;

		protected JsonGameMold(string moldName)
		{
			this.moldName = moldName;
		}

		public abstract JsonGameMold CloneNew();

		protected abstract object DoClone();

		protected abstract void OnParseKey(MoldManager moldManager, string key, JsonData value);

		public void Parse(MoldManager moldManager, JsonData data, bool isMold)
		{
			this.isMold = isMold;
			foreach(string key in data.Keys)
			{
				OnParseKey(moldManager, key, data[key]);
			}
		}

		public JsonGameMold Clone()
		{
			var clone = (JsonGameMold)DoClone();
			clone.isMold = isMold;
			return clone;
		}
	}
}
