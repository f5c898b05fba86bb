namespace Core
{
    /// <summary>
    /// Base of a decoded reply; it keeps the request that it answers.
    /// </summary>
    public class INetResponse
    {
        public NetRequester Requester { get; private set; }

        public INetResponse(NetRequester requester)
        {
            Requester = requester;
        }
    }
}
