/*
 * Holds a points value, an alliance id stored as a long, and the alliance's name, tag and icon
 * number. OnParseKey fills these from JSON keys, and DoClone copies them field by field into a new
 * instance.
 */
using BelsaNex.ClientFramework.Utils;
using LitJson;

namespace BelsaNex.ClientUnity.Data
{
    public class AllianceControlMold : JsonGameMold
    {
		public int points;
		public long alliance;
		public string _alliance_name;
		public string _alliance_tag;
		public int _alliance_icon;

		public AllianceControlMold() : base ("alliance_control") {}

        #region implemented abstract members of BaseGameMold

        public override JsonGameMold CloneNew()
        {
            return new AllianceControlMold();
        }

        protected override object DoClone()
        {
            return new AllianceControlMold
            {
                points = points,
				alliance = alliance,
				_alliance_name = _alliance_name,
				_alliance_tag = _alliance_tag,
				_alliance_icon = _alliance_icon
            };
        }

        protected override void OnParseKey(MoldManager moldManager, string key, JsonData value)
        {
            // Each JSON key fills the field with the same name, and unmatched keys are ignored.
            // points uses the explicit JsonData int conversion, while _alliance_icon uses GetInt.
            switch (key)
            {
                case "points":
					points = (int)value;
					break;
				case "alliance":
					alliance = value.GetLong();
					break;
				case "_alliance_name":
					_alliance_name = value.GetString();
					break;
				case "_alliance_tag":
					_alliance_tag = value.GetString();
					break;
				case "_alliance_icon":
					_alliance_icon = value.GetInt ();
					break;
            }
        }

        #endregion
    }
}
