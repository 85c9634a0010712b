/*
 * Reads a required XP value and an array of StatMold entries from JSON, one key at a time, through
 * OnParseKey. CloneNew returns an empty instance, while DoClone copies the fields into a new one.
 */
using BelsaNex.ClientFramework.Utils;
using LitJson;

namespace BelsaNex.ClientUnity.Data
{
    public class AllianceCacheLevelMold : JsonGameMold
    {
		public int xp_required;
		public StatMold[] stats;

        public AllianceCacheLevelMold() : base ("alliance_cache_level") {}

        #region implemented abstract members of BaseGameMold

        public override JsonGameMold CloneNew()
        {
            return new AllianceCacheLevelMold();
        }

        protected override object DoClone()
        {
            return new AllianceCacheLevelMold
            {
				xp_required = xp_required,
				stats = stats
            };
        }

        protected override void OnParseKey(MoldManager moldManager, string key, JsonData value)
        {
            switch (key)
            {
                case "xp_required":
					xp_required = (int)value;
					break;
				case "stats":
					stats = value.ParseBaseObjectArray<StatMold> (moldManager, isMold);
					break;
            }
        }

        #endregion
    }
}
