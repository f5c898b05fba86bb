/*
 * Holds the preview list of mystery poker prizes, rebuilt from a server buffer on each BytesRead.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class GamblingPreviewData
{
    private List<GamblingPrizeData> mysteryPokerData = new List<GamblingPrizeData>();
    public List<GamblingPrizeData> MysteryPokerData
    {
        get
        {
            return mysteryPokerData;
        }
    }

    public void Clear()
    {
        mysteryPokerData.Clear();
    }

    public void BytesRead(ByteArray data)
    {
        mysteryPokerData.Clear();

        // The count is one byte, so there are at most 255 entries; a sid of zero adds an empty
        // GamblingPrizeData that keeps the slot's position, otherwise the prize fields follow.
        var leng = data.ReadUInt8();
        for (int i = 0; i < leng; i++)
        {
            var sid = data.ReadInt16();
            if (sid == 0)
            {
                mysteryPokerData.Add(new GamblingPrizeData());
            }
            else
            {
                mysteryPokerData.Add(new GamblingPrizeData().BytesData(data));
            }
        }
    }
}    
