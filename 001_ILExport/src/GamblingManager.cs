/*
 * Singleton holding the gambling screen's state. ByteRead, ByteReadPreviewData and
 * GamblingByteRead each parse a server buffer into one of three held models, then dispatch a
 * CMDCenter command so listeners read the fresh data. Prize draws are collected in a list that is
 * handed out only as copies, and Reset empties every model. It also drives a scrolling marquee:
 * AddMessgae queues text, and Scrolling, run as a coroutine on a caller's MonoBehaviour, tweens
 * each queued message across the Text until the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using DG.Tweening;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.UI;

public class GamblingManager
{

    /// <summary>
    /// Shared between AddMessgae, which enqueues, and the Scrolling loop, which drains it.
    /// </summary>
    private Queue<string> m_msgQueue = new Queue<string>();
    /// <summary>
    /// True while a Scrolling loop is running, so AddMessgae does not start a second coroutine on
    /// the same queue.
    /// </summary>
    private bool isEnd = false;

    private static GamblingManager instance;
    public static GamblingManager Instance
    {
        get
        {
            if(instance == null)
        	instance = new GamblingManager();
        return instance;
    	}
    }

    private GamblingInfo gamblinginfo = new GamblingInfo();
    private GamblingRouletteInfo gamblingRouletteInfo = new GamblingRouletteInfo();
    private GamblingPreviewData gamblingPreviewData = new GamblingPreviewData();

    private List<GamblingPrizeData> gamblingDrawData = new List<GamblingPrizeData>(15);

    /// <summary>
    /// Starts true and is only read or written through GetIsBroken and SetIsBroken.
    /// </summary>
    private bool isBroken = true;

    public void Reset()
    {
        ClearGamblingDrawData();
        gamblinginfo.Clear();
        gamblingRouletteInfo.ClearPokerList();
        gamblingPreviewData.Clear();
    }

    /// <summary>
    /// Returns true when the info holds no entries in Data.
    /// </summary>
    public bool IsStoreData()
    {
        return gamblinginfo.Data.Count == 0;
    }

    public GamblingInfo GetGamblingInfo()
    {
        var info = gamblinginfo;
        return info;
    }

    public GamblingRouletteInfo GetGamblingRouletteInfo()
    {
        var info = gamblingRouletteInfo;
        return info;
    }

    public GamblingPreviewData GetGamblingPreviewData()
    {
        var info = gamblingPreviewData;
        return info;
    }

    /// <summary>
    /// Returns a copy, so callers cannot add or remove draws, but the GamblingPrizeData objects
    /// inside are shared.
    /// </summary>
    public List<GamblingPrizeData> GetPrizeListData()
    {
        return new List<GamblingPrizeData>(gamblingDrawData);
    }

    public void AddGamblingDrawData(GamblingPrizeData data)
    {
        gamblingDrawData.Add(data);
    }

    public void ClearGamblingDrawData()
    {
        gamblingDrawData.Clear();
    }

    public GamblingType GetGamblingType()
    {
        return gamblinginfo.GameStatus;
    }

    /// <summary>
    /// Parsing comes before the dispatch so SuccessfulDraw handlers see the new roulette state.
    /// </summary>
    public void ByteRead(ByteArray data)
    {
        gamblingRouletteInfo.BytesRead(data);
        CMDCenter.DispatchCmd("SuccessfulDraw");
    }

    public void ByteReadPreviewData(ByteArray data)
    {
        gamblingPreviewData.BytesRead(data);
        CMDCenter.DispatchCmd("MysteryPokerPreview");
    }

    public void GamblingByteRead(ByteArray data, bool isFirst)
    {
        gamblinginfo.BytesRead(data, isFirst);
        CMDCenter.DispatchCmd("Get_GamblingInfo");
    }
    
    /// <summary>
    /// If no scroll is running, StartCoroutine runs Scrolling up to its first yield at once, which
    /// dequeues this message and sets isEnd, so a later call in the same frame only enqueues.
    /// </summary>
    public void AddMessgae(Text text, string msg, MonoBehaviour mono)
    {
        if (!text.gameObject.activeSelf)
        {
            text.gameObject.SetActive(true);
        }
        m_msgQueue.Enqueue(msg);
        if (isEnd) return;
        mono.StartCoroutine(Scrolling(text));
    }
    
    public IEnumerator Scrolling(Text text)
    {
        const float startPos = 450f;                // 开始位置
        const float endPos = -400f;                  // 结束位置
        while (m_msgQueue.Count > 0)
        {
            var moveTime = 10f;
            var fallTime = 200f;
            var loopCount = 1;
            var msg = m_msgQueue.Dequeue();
            text.text = msg;
            var width = text.preferredWidth;
            var textPos = text.rectTransform.localPosition;
            // Example: a width of 150 gives 450 + 400 + 150 = 1000 units, and at 200 units per
            // second moveTime is 5 seconds.
            var fullDistance = startPos - endPos + width; //移动的总距离
            moveTime = fullDistance / fallTime;  //移动时间
            isEnd = true;
            // A loopCount of 1 makes each message scroll once.
            while (loopCount-- > 0)
            {
                // Snaps back to the start x on each pass, keeping y and z as they were.
                text.rectTransform.localPosition = new Vector3(startPos, textPos.y, textPos.z);
                text.rectTransform.DOLocalMoveX(-fullDistance, moveTime).SetEase(Ease.Linear);
                // Waits for the tween's full length so the next message starts only after this one
                // finishes.
                yield return new WaitForSeconds(moveTime);
            }
            yield return null;
        }
        // Reached only once the queue is empty; clearing isEnd lets the next AddMessgae start a
        // new coroutine, and the Text stays hidden until then.
        isEnd = false;
        text.gameObject.SetActive(false);
    }
    
    public void UpdateFreeLuckDrawCoin()
    {
        gamblinginfo.UpdateFreeLuckDrawCoin();
    }

    public void SetGamblingCion(int coin)
    {
        gamblinginfo.SetGamblingCion(coin);
    }

    public int GetGamblingCion()
    {
        return gamblinginfo.GamblingCion;
    }

    public void ChangeGamblingState(GamblingType type)
    {
        gamblinginfo.ChangeGamblingState(type);
    }

    public bool IsFreeLuckDrawCoin()
    {
        return gamblinginfo.IsFreeLuckDrawCoin();
    }
    
    public void SetLuckDrawCoin()
    {
        gamblinginfo.SetLuckDrawCoin();
    }

    public bool GetIsBroken()
    {
        return isBroken;
    }

    public void SetIsBroken(bool b)
    {
        isBroken = b;
    }
}
