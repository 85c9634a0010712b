namespace BelsaNex.ClientFramework.Net.Common
{
    /// <summary>
    /// Supplies the device, user and environment details that travel with requests to the server.
    /// </summary>
    public interface IGameInformationProvider
    {
        /// <summary>
        /// The user's language code.
        /// </summary>
        string GetUserLanguageCode();

        /// <summary>
        /// The device's platform.
        /// </summary>
        string GetPlatform();

        /// <summary>
        /// Analytics tracking id.
        /// </summary>
        string GetSwrveId();

        /// <summary>
        /// The device uid.
        /// </summary>
        string GetDeviceUid();

        /// <summary>
        /// The user agent we will send to the server.
        /// </summary>
        string GetUserAgent();

        /// <summary>
        /// A login key that allows us to reconnect to the server after being disconnected.
        /// </summary>
        string GetLoginKey();

        /// <summary>
        /// A path in a platform specific location to save persistent long term data to.
        /// </summary>
        string GetDataStorePath(string fileName);

        /// <summary>
        /// returns the server environment this client should talk to.
        /// </summary>
        IServerEnvironment GetServerEnvironment();
    }
}
