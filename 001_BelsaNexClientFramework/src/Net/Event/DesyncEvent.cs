namespace BelsaNex.ClientFramework.Net.Event
{
	/// <summary>
	/// Signature for desync listeners.
	/// </summary>
	public delegate void DesyncEvent(object sender, DesyncEventArgs e);
}
