namespace Core
{
    /// <summary>
    /// One message of a connection. Id is the request id (0 for a notice or a push), Channel says
    /// what it is about (0 for a reply to a request), Data is the body.
    /// </summary>
    public interface IPacket
    {
        int Id { get; }
        short Channel { get; }
        ByteArray Data { get; }
    }

    public class Packet : IPacket
    {
        public int Id { get; private set; }
        public short Channel { get; private set; }
        public ByteArray Data { get; private set; }

        public Packet(int id, short channel, ByteArray data)
        {
            Id = id;
            Channel = channel;
            Data = data;
        }
    }
}
