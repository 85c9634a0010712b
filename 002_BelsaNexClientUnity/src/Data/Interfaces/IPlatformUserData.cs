namespace BelsaNex.ClientUnity.Data.Interfaces
{
    /// <summary>
    /// The user signed in on the device's platform, implemented by the game.
    /// </summary>
    public interface IPlatformUserData
    {
    }
}
