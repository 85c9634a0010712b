namespace BelsaNex.ClientUnity.Platform
{
    /// <summary>
    /// Implemented by the game's information provider: the platforms the player signs in with.
    /// </summary>
    public interface IPlatformProviderInformation
    {
        IPlatformProvider[] GetPlatformProviders();
    }
}
