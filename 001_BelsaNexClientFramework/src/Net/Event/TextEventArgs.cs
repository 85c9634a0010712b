using System;

namespace BelsaNex.ClientFramework.Net.Event
{
	/// <summary>
	/// Carries a single text payload, fixed once the event is created.
	/// </summary>
	public class TextEventArgs : EventArgs
	{
		public readonly string text;
		
		public TextEventArgs(string text)
		{
			this.text = text;
		}
	}
}
