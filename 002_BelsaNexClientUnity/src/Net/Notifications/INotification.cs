namespace BelsaNex.ClientUnity.Net.Notifications
{
    /// <summary>
    /// A notification the server sends to the player.
    /// </summary>
    public interface INotification
    {
    }
}
