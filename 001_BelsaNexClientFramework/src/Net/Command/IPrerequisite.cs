namespace BelsaNex.ClientFramework.Net.Command
{
    /// <summary>
    /// Something a command needs before it is sent.
    /// </summary>
    public interface IPrerequisite
    {
    }
}
