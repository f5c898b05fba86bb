namespace Core
{
    /// <summary>
    /// The cipher a Serializer applies to the stream. The protocol in use here sends frames as
    /// they are, so it holds no key and changes no bytes.
    /// </summary>
    public class Encryption
    {
    }
}
