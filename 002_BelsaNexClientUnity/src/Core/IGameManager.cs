using BelsaNex.ClientFramework.Net;
using BelsaNex.ClientFramework.Net.Common;
using BelsaNex.ClientUnity.Config.Client;

namespace BelsaNex.ClientUnity.Core
{
    /// <summary>
    /// The game's side of the loading sequence, implemented by the game.
    /// </summary>
    public interface IGameManager
    {
        IGameInformationProvider GetGameInformationProvider();

        NetworkHandler GetNetworkHandler();

        /// <summary>
        /// The client's saved config; null until one is loaded or saved.
        /// </summary>
        ConfigFile ConfigFile { get; set; }
    }
}
