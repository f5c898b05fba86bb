/*
 * Fills one PVE battle mail entry in a looping list. SetLoopItemData casts the data and redraws
 * date, NPC head and name, the location button and the battle detail numbers, then branches on
 * IsWin. The win layout fills leader heads with experience and moves three resource props out of
 * the award list into counters. It also puts first-win awards in front with a flag and derives the
 * entry height from which award rows remain. The lose layout hides those sections and uses a fixed
 * short height. The buttons jump to the mail's map location or request a replay.
 */
using System.IO;
using UnityEngine;
using Core;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class MailPVEItem : MonoBehaviour, ILoopIItem
{

    

    
    [SerializeField] protected Sprite paperWin = null;
    [SerializeField] protected Sprite paperLose = null;
    [SerializeField] protected Sprite resultWin = null;
    [SerializeField] protected Sprite resultLose = null;
    [SerializeField] protected UIImage paperBase = null;
    [SerializeField] protected UIImage paperExtend = null;
    [SerializeField] protected UIImage resultIcon = null;
    [SerializeField] protected UIText dateText = null;
    [SerializeField] protected UIImage npcIcon = null;
    [SerializeField] protected UIText npcName = null;
    [SerializeField] protected UIButton localBtn = null;
    [SerializeField] protected MailHeroHeadItem[] leaderItems = null;
    [SerializeField] protected UIText[] battleDetailedTexts = null;
    [SerializeField] protected UIText[] resourceTexts = null;
    [SerializeField] protected RectTransform awardAlign_1 = null;
    [SerializeField] protected RectTransform awardAlign_2 = null;
    [SerializeField] protected UIText firstWinTxt = null;
    [SerializeField] protected UIImage line;
    [SerializeField] protected RectTransform heroLayout = null;
    [SerializeField] protected RectTransform resultLayout = null;
    [SerializeField] protected RectTransform awardLayout = null;
    [SerializeField] protected RectTransform tipLayout = null;
    [SerializeField] protected RectTransform resourceAlign = null;
    

    /// <summary>
    /// Set by SetLoopItemData and read by every display and button method below.
    /// </summary>
    private BattlePVEMail mail;

    private void UpdateDisplay()
    {
        dateText.text = mail.GetDate();
        MapNpcModel npc = mail.GetNPC();
        npcIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(npc.Head);
        npcName.text = Language.Trans("##1280", npc.Name, npc.Level);
        Vector2Int local = mail.GetLocal();
        localBtn.Text = Language.Trans("##1270", local.x, local.y);
        int[] resultDetailed = mail.GetResultDetailed();
        // The loop bound comes from the text array, so resultDetailed needs at least as many
        // entries; N0 adds group separators and no decimals, e.g. 12345 shows as 12,345 under an
        // English culture.
        for (int i = 0; i < battleDetailedTexts.Length; i++)
        {
            battleDetailedTexts[i].text = resultDetailed[i].ToString("N0");
        }
        if (mail.IsWin())
        {
            UpdateWinDisplay();
        }
        else
        {
            UpdateLoseDisplay();
        }
    }

    private void UpdateWinDisplay()
    {
        resultIcon.sprite = resultWin;
        
        line.gameObject.SetActive(false);
        heroLayout.gameObject.SetActive(true);
        resourceAlign.gameObject.SetActive(true);
        UIUtils.ClearAll(awardAlign_1);
        UIUtils.ClearAll(awardAlign_2);
        List<Hero> leaders = mail.GetLeaders();
        int[] heroExps = mail.GetHeroExps();
        // leaders and heroExps are read by slot index, so both need at least leaderItems.Length
        // entries.
        for (int i = 0; i < leaderItems.Length; i++)
        {
            leaderItems[i].Hero = leaders[i];
            leaderItems[i].SetExp(heroExps[i]);
        }
        // A missing Award becomes an empty list so the resource split still runs; a missing
        // first-win award leaves firstAwards null, which is checked below.
        List<IDataDisplayIcon> awards = mail.Award?.GetAllAward();
        if (awards == null)
            awards = new List<IDataDisplayIcon>();
        List<IDataDisplayIcon> firstAwards = mail.GetFirstWinAward()?.GetAllAward();
        int[] resourceNumbers = new int[3];
        // Walking backwards lets RemoveAt drop entries without skipping the next one. Props with
        // sid 65001, 65002 and 65003 fill counter slots 0, 1 and 2 and leave the list; if a sid
        // repeats, the earliest occurrence is written last and its count wins.
        for (int i = awards.Count - 1; i >= 0; i--)
        {
            if (awards[i] is Prop prop)
            {
                switch (prop.Sid)
                {
                    case 65001:
                        resourceNumbers[0] = prop.Count;
                        awards.RemoveAt(i);
                        break;
                    case 65002:
                        resourceNumbers[1] = prop.Count;
                        awards.RemoveAt(i);
                        break;
                    case 65003:
                        resourceNumbers[2] = prop.Count;
                        awards.RemoveAt(i);
                        break;
                }
            }
        }
        for (int i = 0; i < 3; i++)
        {
            resourceTexts[i].text = resourceNumbers[i].ToString("N0");
        }
        // 942 is the full win height; each award row that ends up hidden subtracts its own rect
        // height.
        var height = 942f;
        int firstWinAwardCount = 0;
        if (firstAwards != null)
        {
            firstWinAwardCount = firstAwards.Count;
            // First-win awards go to the front, so exactly the indices below firstWinAwardCount
            // receive the flag in the loop below.
            awards.InsertRange(0, firstAwards);
            MapNpcModel npc = mail.GetNPC();
            // The tip shows only below NPC level 25; e.g. level 10 passes 10 and 11 to the text.
            tipLayout.gameObject.SetActive(npc.Level < 25);
            if(npc.Level < 25)
                firstWinTxt.text = Language.Trans("##1744", npc.Level, (npc.Level + 1));
        }
        else
        {
            tipLayout.gameObject.SetActive(false);
        }
        if (awards.Count > 0)
        {
            awardLayout.gameObject.SetActive(true);
            // Four awards fill the first row and the rest go to the second. With 6 awards, indices
            // 0–3 land in row one and 4–5 in row two. With 3 awards the second row is hidden and
            // its height is taken off 942.
            awardAlign_2.gameObject.SetActive(awards.Count > 4);
            height = awards.Count > 4 ? height : height - awardAlign_2.rect.height;
            for (int i = 0; i < awards.Count; i++)
            {
                var awardItem = AwardItem.Create(awards[i]);
                if (i < firstWinAwardCount)
                {
                    ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mail/Detailed/Battle/NPC/FirstWinFlag.prefab").transform.SetParent(awardItem.transform,false);
                }
                awardItem.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                awardItem.transform.SetParent(i < 4 ? awardAlign_1 : awardAlign_2,false);
            }
        }
        else
        {
            // With no awards at all, only the awardLayout height is subtracted, not the
            // awardAlign_2 height as well.
            awardLayout.gameObject.SetActive(false);
            height -= awardLayout.rect.height;
        }
       
        var anchoredPosition = resultLayout.anchoredPosition;
        anchoredPosition.y = -407;
        resultLayout.anchoredPosition = anchoredPosition;

        paperBase.sprite = paperWin;
        (paperBase.transform as RectTransform).sizeDelta = new Vector2(676,176);
        paperExtend.gameObject.SetActive(true);
        // The entry takes the computed height. The extension paper keeps 766 at full height and
        // shrinks by the same amount, e.g. height 842 gives an extension of 666.
        var rect = GetMyRectTransform();
        var size = rect.sizeDelta;
        size.y = height;
        rect.sizeDelta = size;
        (paperExtend.transform as RectTransform).sizeDelta = new Vector2(673,766 + (height - 942));
    }

    /// <summary>
    /// The lose layout skips heroes, awards and resources, moves the result up to -164, and sizes
    /// the entry and base paper to 274 high with the entry's width.
    /// </summary>
    private void UpdateLoseDisplay()
    {
        resultIcon.sprite = resultLose;
        
        line.gameObject.SetActive(true);
        heroLayout.gameObject.SetActive(false);
        awardLayout.gameObject.SetActive(false);
        tipLayout.gameObject.SetActive(false);
        resourceAlign.gameObject.SetActive(false);
        var anchoredPosition = resultLayout.anchoredPosition;
        anchoredPosition.y = -164;
        resultLayout.anchoredPosition = anchoredPosition;

        paperBase.sprite = paperLose;
        paperExtend.gameObject.SetActive(false);
        var rect = GetMyRectTransform();
        var height = 274f;
        var size = rect.sizeDelta;
        size.y = height;
        rect.sizeDelta = size;
        (paperBase.transform as RectTransform).sizeDelta = size;
        
    }

    public void LocalButtonClick()
    {
        MapManager.Instance.EnterMap(mail.GetLocal());
        UIManager.Instance.CloseAllWindows();
    }

    public void ReplayButtonClick()
    {
        // Only fight mails can be replayed; the explicit cast to BattleMail throws if the mail is
        // not one.
        if (!mail.IsFight)
            return;
       
        RqtReplayBattle rqt = new RqtReplayBattle((BattleMail)mail);
        rqt.Exec();
    }

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        // The as cast yields null for any other data type, and UpdateDisplay reads the mail
        // straight away.
        mail = data as BattlePVEMail;
        UpdateDisplay();
    }

    
}
