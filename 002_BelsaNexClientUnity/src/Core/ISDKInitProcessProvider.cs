using System.Collections.Generic;

namespace BelsaNex.ClientUnity.Core
{
    /// <summary>
    /// Implemented by the game's information provider: the SDK processes to run, in order.
    /// </summary>
    public interface ISDKInitProcessProvider
    {
        List<ISDKInitProcess> GetSDKInitProcesses();
    }
}
