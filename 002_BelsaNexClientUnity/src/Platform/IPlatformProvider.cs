using BelsaNex.ClientUnity.Data.Interfaces;

namespace BelsaNex.ClientUnity.Platform
{
    /// <summary>
    /// One sign-in platform, implemented by the game.
    /// </summary>
    public interface IPlatformProvider
    {
        /// <summary>
        /// Whether the platform's signed-in user is the one the player is bound to.
        /// </summary>
        bool ValidatePlatformId(IPlatformUserData userData, IPlayer player);
    }
}
