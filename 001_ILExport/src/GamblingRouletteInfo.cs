/*
 * Parses a roulette result: the coin balance, a box byte and a sid, where the sid picks one of two
 * outcomes. A nonzero sid means a won award, which is dispatched at once and unpacked after a
 * five-second tween on a throwaway GameObject. A zero sid means a list of mystery poker prizes
 * follows.
 */
using Core;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class GamblingRouletteInfo
{
    private int gamblingCion;
    private byte casionBox;
    private byte sid;
    private AwardData awardData;

    public int GamblingCion
    {
        get
        {
            return gamblingCion;
        }
    }
    public byte CasionBox
    {
        get
        {
            return casionBox;
        }
    }
    public byte SID
    {
        get
        {
            return sid;
        }
    }
    public List<GamblingPrizeData> MysteryPokerData = new List<GamblingPrizeData>(15);


    public void ClearPokerList()
    {
        MysteryPokerData.Clear();
    }
    
    /// <summary>
    /// Needs an earlier BytesRead with a nonzero sid, since awardData is only set there.
    /// </summary>
    public void UnpackAward(GameObject obj)
    {
        awardData.UnpackAward();
        Object.Destroy(obj);
    }

    public void BytesRead(ByteArray data)
    {
        gamblingCion = data.ReadInt32();
        casionBox = data.ReadUInt8();
        sid = data.ReadUInt8();
        if (sid > 0)
        {
            awardData = new AwardData().BytesRead(data);

            // The local copy keeps this timer tied to this award even if a later read replaces
            // awardData.
            var award = awardData;
            var obj = new GameObject();
            // The tween serves only as a delay; the object is destroyed when it completes.
            obj.transform.DOMoveZ(0.1f, 5f).OnComplete(() =>
            {
                award.UnpackAward();
                Object.Destroy(obj);
            });
            CMDCenter.DispatchCmd("Get_RouletteSID", sid, awardData);
        }
        else
        {
            MysteryPokerData.Clear();
            var len = data.ReadUInt8();
            for (int i = 0; i < len; i++)
            {
                var index = data.ReadInt16();
                // Empty slots carry one more Int16 that must be consumed to keep the reads
                // aligned, and unlike the preview list they are left out.
                if (index == 0)
                {
                    data.ReadInt16();
                    continue;
                }
                MysteryPokerData.Add(new GamblingPrizeData().BytesData(data));
            }
            CMDCenter.DispatchCmd("Get_SpecialBox");
        }
    }
}
