/*
 * Holds a player id, a quantity and a player name read from JSON. CloneNew returns a blank
 * instance, and DoClone copies all three fields into a new one.
 */
using BelsaNex.ClientFramework.Utils;
using LitJson;

namespace BelsaNex.ClientUnity.Data
{
    public class AllianceHelpMold : JsonGameMold
    {
		public long player;
		public int quantity;
		public string playerName;

		public AllianceHelpMold() : base ("alliance_help") {}

        #region implemented abstract members of BaseGameMold

        public override JsonGameMold CloneNew()
        {
            return new AllianceHelpMold();
        }

        protected override object DoClone()
        {
            return new AllianceHelpMold
            {
				player = player,
				quantity = quantity,
				playerName = playerName,
            };
        }

		protected override void OnParseKey(MoldManager moldManager, string key, JsonData value)
        {
            switch (key)
            {
				case "player":
					player = value.GetLong();
					break;
                case "quantity":
                    quantity = value.GetInt();
                    break;
				// The JSON key is "_player_name" but the field is playerName, so this mapping does
				// not follow the field name the way the other two keys do.
				case "_player_name":
					playerName = value.GetString();
					break;
            }
        }

        #endregion
    }
}
