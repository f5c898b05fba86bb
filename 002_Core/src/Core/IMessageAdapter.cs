namespace Core
{
    /// <summary>
    /// Marks a class that turns a connection's packets into the game's messages (NetConnection).
    /// </summary>
    public interface IMessageAdapter
    {
    }
}
