/*
 * Shows the outcome screen after a chapter battle, with buttons to replay the battle or return to
 * the main scene. Creat instantiates the prefab and sets IsVictory, whose setter switches between
 * the victory and defeat views. On victory it stops the battle sound and plays the result sound.
 * For Type 1 chapters it also fills the star descriptions and reveals the earned stars one by one
 * through TimerComponent delays.
 */
using Core;
using UnityEngine;
using System;
using UnityEngine.UI;

public class ChapterResultPanel : TimerComponent
{
    [SerializeField]
    protected GameObject m_Defeat = null;
    [SerializeField]
    protected GameObject m_Victory = null;
    [SerializeField]
    protected ChapterBattleStarDesc[] m_descArr = null;
	[SerializeField]
    protected GameObject[] starList = null;
    [SerializeField]
    protected GameObject m_starDescPanel = null;
    [SerializeField]
    protected GameObject m_starGroup = null;
    [SerializeField]
    protected Core.UIButton m_Playback = null;
    [SerializeField]
    protected Core.UIButton m_Skip = null;

    private bool m_isVictory;
    [SerializeField]
    protected float startTime = 0.5f;
    [SerializeField]
    protected float duration = 0.3f;
    public bool IsVictory
    {
        set
        {
            m_isVictory = value;
            UpdateDisplay();
        }
        get { return m_isVictory; }
    }

    private void Start()
    {
        this.m_Playback.onClick.AddListener(Onclick_Playback);
        this.m_Skip.onClick.AddListener(Onclick_Skip);
        m_starGroup.SetActive(true);
    }

    private void UpdateDisplay()
    {
        m_Defeat.SetActive(!m_isVictory);
        m_Victory.SetActive(m_isVictory);
        if (m_isVictory)
        {
			Core.SingletonBehaviour<BattleSoundManager>.Instance.StopSound();
			Core.SingletonBehaviour<BattleSoundManager>.Instance.PlayResultSound(m_isVictory);


            ChapterBattleData chapter = Player.Instance.ChapterBattleMgr.CurrentBattle;
            if (chapter.Type == 1)
            {
                // descList is indexed by description slot, so GetStarDescription must return at
                // least m_descArr.Length entries; each slot also receives the earned star count.
                string[] descList = chapter.GetStarDescription();
                int star = Player.Instance.ChapterBattleMgr.CurrentStar;
                m_starGroup.SetActive(true);
                m_starDescPanel.SetActive(true);
                for (int i = 0; i < m_descArr.Length; i++)
                {
                    m_descArr[i].SetData(star, descList[i]);
                }

                StarAnima(star);
            }
        }
    }

    private void StarAnima(int star)
    {
        // Star i appears after 0.5 + i × 0.3 seconds, so three stars show at 0.5, 0.8 and 1.1
        // seconds. index is copied per iteration so that each callback captures its own value.
        for (int i = 0; i < star; i++)
        {
            int index = i;
            DelayTime(0.5f + index * 0.3f, (f) =>
            {
                starList[index].SetActive(true);
            }, true);
        }
    }

    #region logic

    private void Onclick_Playback()
    {
        Debug.LogFormat("playback is ...");
        BattleManager.Instance.Replay();
    }

    private void Onclick_Skip()
    {

        Debug.LogFormat("skip is ...");
        UIManager.Instance.GotoScene(SCENE_DEF.MainScene);
    }

    #endregion

    public static ChapterResultPanel Creat(Transform parentTf, bool isVictory)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/ChapterBattle/ChapterResultPanel.prefab");
        ChapterResultPanel resultPanel = obj.GetComponent<ChapterResultPanel>();
        resultPanel.transform.SetParent(parentTf, false);

        // IsVictory is set after parenting, so the display update and result sound run while the
        // panel is already in the hierarchy.
        resultPanel.IsVictory = isVictory;

        return resultPanel;
    }
}
