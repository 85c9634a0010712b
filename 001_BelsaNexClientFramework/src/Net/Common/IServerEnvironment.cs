namespace BelsaNex.ClientFramework.Net.Common
{
    /// <summary>
    /// Represents a server environment
    /// </summary>
    public interface IServerEnvironment
    {
        /// <summary>
        /// Gets the server type.
        /// </summary>
        /// <returns>The server type.</returns>
        ServerType GetServerType();

        /// <summary>
        /// Gets the destination to hit for network communication
        /// </summary>
        /// <value>the network destination</value>
        string GetNetworkDestination();

        /// <summary>
        /// Gets the asset bundle extension currently in use.
        /// </summary>
        /// <value>The asset bundle extension.</value>
        string GetAssetBundleExtension();

        /// <summary>
        /// Returns whether or not this client is talking to a dev environment.
        /// </summary>
        bool IsDevEnvironment();

        /// <summary>
        /// The active client version for this build.
        /// </summary>
        string GetClientVersion();
    }
}
