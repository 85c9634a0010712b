using System.Collections.Generic;
using BelsaNex.ClientFramework.Log;
using LitJson;

namespace BelsaNex.ClientUnity.Data
{
	/// <summary>
	/// Knows each mold by its name and keeps the molds loaded from a molds JSON for lookup.
	/// </summary>
	public class MoldManager
	{
		private readonly Dictionary<string, JsonGameMold> _prototypes = new Dictionary<string, JsonGameMold>();
		private readonly Dictionary<string, List<JsonGameMold>> _molds = new Dictionary<string, List<JsonGameMold>>();

		public MoldManager()
		{
			foreach(var mold in new JsonGameMold[] { new ActivePeriodMold(), new AllianceCacheLevelMold(), new AllianceControlMold(), new AllianceHelpMold() })
			{
				_prototypes[mold.moldName] = mold;
			}
		}

		/// <summary>
		/// Loads an object of arrays keyed by mold name, each element into a new mold; a name
		/// that no mold has is skipped.
		/// </summary>
		public void LoadMolds(JsonData data)
		{
			foreach(string moldName in data.Keys)
			{
				JsonGameMold prototype;
				if(!_prototypes.TryGetValue(moldName, out prototype))
				{
					FrameworkLogger.Warning("Unknown mold: " + moldName);
					continue;
				}

				var array = data[moldName];
				var molds = new List<JsonGameMold>(array.Count);
				for(int i = 0; i < array.Count; i++)
				{
					var mold = prototype.CloneNew();
					mold.Parse(this, array[i], true);
					molds.Add(mold);
				}

				_molds[moldName] = molds;
			}
		}

		public List<JsonGameMold> GetMolds(string moldName)
		{
			List<JsonGameMold> molds;
			return _molds.TryGetValue(moldName, out molds) ? molds : new List<JsonGameMold>();
		}
	}
}
