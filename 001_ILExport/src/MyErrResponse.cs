/*
 * Response that carries only a result code from the request, where 0 means success.
 */
using Core;

/// <summary>
/// 只带结果码的回应，0为成功
/// </summary>
public class MyErrResponse : INetResponse
{
    private int _errCode;

    public int ErrCode { get { return _errCode; } }

    public MyErrResponse(NetRequester requester, int errCode) : base(requester)
    {
        _errCode = errCode;
    }
}
