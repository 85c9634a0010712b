/*
 * Holds a start and end timestamp read from JSON. OnParseKey fills each field when its matching
 * key arrives, CloneNew returns an empty instance, and DoClone copies both values into a new one.
 */
using BelsaNex.ClientFramework.Utils;
using LitJson;

namespace BelsaNex.ClientUnity.Data
{
	public class ActivePeriodMold : JsonGameMold
	{
		public long start_ts;
		public long end_ts;

		public ActivePeriodMold() : base ("active_period") {}

		#region implemented abstract members of BaseGameMold

		public override JsonGameMold CloneNew()
		{
			return new ActivePeriodMold ();
		}

		protected override object DoClone()
		{
			return new ActivePeriodMold 
			{
				start_ts = start_ts,
				end_ts = end_ts
			};
		}

        protected override void OnParseKey(MoldManager moldManager, string key, JsonData value)
        {
            // Only the two timestamp keys are handled; any other key falls through the switch and
            // changes nothing.
            switch (key)
            {
                case "start_ts":
                    start_ts = value.GetLong();
                    break;
                case "end_ts":
                    end_ts = value.GetLong();
                    break;
            }
        }

		#endregion
	}
}
