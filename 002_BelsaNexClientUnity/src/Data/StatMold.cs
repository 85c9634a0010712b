/*
 * Holds one stat and its value, set key by key as a mold is parsed, with other keys ignored; a
 * clone copies both fields.
 */
using LitJson;

namespace BelsaNex.ClientUnity.Data
{
	/// <summary>
	/// One stat and its value, nested in alliance_cache_level's "stats".
	/// </summary>
	public class StatMold : JsonGameMold
	{
		public string stat;
		public int value;

		public StatMold() : base ("stat") {}

		public override JsonGameMold CloneNew()
		{
			return new StatMold();
		}

		protected override object DoClone()
		{
			return new StatMold
			{
				stat = stat,
				value = value
			};
		}

		protected override void OnParseKey(MoldManager moldManager, string key, JsonData value)
		{
			switch (key)
			{
				case "stat":
					stat = value.GetString();
					break;
				case "value":
					// A value that is neither a number nor a whole-number string gives 0, while
					// "12" gives 12.
					this.value = value.GetInt();
					break;
			}
		}
	}
}
