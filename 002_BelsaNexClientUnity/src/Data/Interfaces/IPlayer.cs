namespace BelsaNex.ClientUnity.Data.Interfaces
{
    /// <summary>
    /// The signed-in player, implemented by the game.
    /// </summary>
    public interface IPlayer
    {
    }
}
