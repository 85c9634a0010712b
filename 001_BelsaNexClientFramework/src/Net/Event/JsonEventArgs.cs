/*
 * Event data wrapping one JsonData payload in a read-only field.
 */
using System;
using LitJson;

namespace BelsaNex.ClientFramework.Net.Event
{
	public class JsonEventArgs : EventArgs
	{
		public readonly JsonData json;
		
		public JsonEventArgs(JsonData json)
		{
			this.json = json;
		}
	}
}
