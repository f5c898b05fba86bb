/*
 * Sends a Gambling-channel request whose reply is one status byte. On 0, gambling info is fetched
 * again with isFirst true if GamblingManager reports stored data. Any other code is only logged,
 * and no response object is returned.
 */
using UnityEngine;
using Core;


public class RqtEndGuessBoxGame : MyNetRequester
{
    public const byte TYPE = 5;

    public RqtEndGuessBoxGame()
        : base(NetChannels.Gambling, NetConnectName.Default)
    {

    }

    protected override INetResponse Decode(ByteArray data)
    {
        int code = data.ReadUInt8();
        if(code == 0)
        {
            if(GamblingManager.Instance.IsStoreData())
            {
                new RqtGetGamblingInfo(true).Exec();
            }
        }
        else
        {

            Debug.Log("退出抽奖code"+ code);
        }
        return null;
    }
}
