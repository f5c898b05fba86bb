/*
 * Plays a chapter mission's NPC dialogue one letter at a time, then offers either a next button or
 * a set of answer choices. SetInitParams stores the mission and its current session. UpdateDisplay
 * resets the text and typing state, Update reveals letters until CompletTalk, and picking an
 * answer moves to that answer's follow-up session. At the last session, picking an answer
 * completes the mission through RqtChapterCompleteMission, and HandlerNetWorkCmd's handling of the
 * reply leads to ContinueTest, which resumes with the player's next mission for the same NPC or
 * closes the window.
 */
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChapterSessionWindow : UIWindow
{

    /// <summary>
    /// When true, a final answer completes the mission and accepts the next Sid locally, and no
    /// completion request is sent.
    /// </summary>
    public static bool ONTEST = false;

    [SerializeField]
    protected RectTransform m_talkBackground = null;

    [SerializeField]
    protected Text m_npcNameTxt = null;

    [SerializeField]
    protected Text m_contentTxt = null;

    [SerializeField]
    protected Image m_npcIcon = null;

    [SerializeField]
    protected Button m_nextButton = null;

    [SerializeField]
    protected VerticalLayoutGroup m_vgroup = null;

    [SerializeField]
    protected Image m_touchMask = null;

    [SerializeField]
    protected SessionAnswerItem m_answerMode = null;

    private ChapterMission m_misson;
    private ChapterSession m_currentSession;

    /// <summary>
    /// len counts letters shown, maxlen is the total, and duration is the seconds left before the
    /// next letter; a non-null stringBytes is what keeps Update typing.
    /// </summary>
    int len = 0;
    int maxlen = 0;
    float duration = 0;
    const float speed = 0.05f;
    private byte[] stringBytes;

    protected override void Start()
    {
        base.Start();
        m_nextButton.onClick.AddListener(NextButtonClick);
        m_touchMask.GetComponent<Button>().onClick.AddListener(TouchMaskClick);
        (m_nextButton.transform as RectTransform).DOMove(new Vector3(300, -75, 0), 0.15f).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        if (m_currentSession == null)
        {
            return;
        }
        m_touchMask.raycastTarget = true;
        m_nextButton.gameObject.SetActive(false);
        // Clears answer items left from the previous session, walking backwards because detaching
        // shifts child indices; children are detached first because Destroy only takes effect at
        // the end of the frame, and until then they would still sit in the layout group.
        for (int i = m_vgroup.transform.childCount - 1; i >= 0; i--)
        {
            var child = m_vgroup.transform.GetChild(i);
            child.SetParent(null);
            GameObject.Destroy(child.gameObject);
        }

        // Starting from zero makes the first Update reveal a letter at once; if maxlen is 0, that
        // first tick already completes the talk.
        duration = len = 0;
        m_npcIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_currentSession.npcPhoto);
        m_npcNameTxt.text = m_currentSession.NpcName;
        m_contentTxt.text = "";

        //字符串转换为字节数组
        stringBytes = System.Text.Encoding.UTF8.GetBytes(m_currentSession.Content.ToCharArray());
        //获取字节数组中汉字字母数量

        maxlen = UTF8Utils.GetLetterLen(stringBytes);
    }

    void Update()
    {
        if (stringBytes == null) return;
        // At most one letter appears per frame, spaced by speed: from duration 0, a 0.016 s frame
        // leaves -0.016, so a letter appears and duration becomes 0.034, giving about 20 letters
        // per second, so a 40-letter line takes roughly 2 s.
        duration -= Time.deltaTime;
        if (duration > 0) return;

        duration += speed;
        len++;
        m_contentTxt.text = UTF8Utils.GetLetters(stringBytes, len);
        if (len >= maxlen)
        {
            CompletTalk();
            stringBytes = null;
        }
    }

    void CompletTalk()
    {
        stringBytes = null;
        // Turning the mask's raycast off lets clicks reach the next button and the answer items;
        // while typing, a tap on the mask goes to TouchMaskClick and skips ahead instead.
        m_touchMask.raycastTarget = false;
        if (m_currentSession.GetNextSession() != null)
        {
            m_nextButton.gameObject.SetActive(true);
        }
        else
            ShowAnswer();
    }

    void ShowAnswer()
    {
        var list = m_currentSession.GetAnswers();
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            // Answer items are parented under the layout group, so the next UpdateDisplay destroys
            // them along with the rest.
            SessionAnswerItem answer = GameObject.Instantiate(m_answerMode, m_vgroup.transform, false) as SessionAnswerItem;
            answer.Listener += AnswerSelectHandler;
            answer.Session = list[i];
        }
    }

    void AnswerSelectHandler(ChapterSession session)
    {
        // An answer that is not last just continues the dialogue with that answer's next session
        // and shows nothing else.
        if (session.IsLast())
        {
            if (ONTEST)
            {
                //触发checkpoint 进行任务完成
                if (m_misson.type == ChapterMission.DEFAULT || session.condition != 0)
                {
                    // In test mode, DEFAULT missions and answers carrying a condition complete
                    // locally, then the mission with the following Sid is accepted before
                    // continuing.
                    Player.Instance.ChapterMission.CompleteMission();
                    Player.Instance.ChapterMission.AccpetedMission((ushort)(m_misson.Sid + 1));
                    ContinueTest();
                }
                else
                {
                    Close();
                }
            }
            else
            {
                if (m_misson.type == ChapterMission.DEFAULT)      //为ALL类型则对话一次出发一次服务器判定
                {
                    // A DEFAULT mission is sent for completion only when it is already satisfied;
                    // otherwise the window closes.
                    if (m_misson.IsSatisfy())
                    {
                        new RqtChapterCompleteMission(session.condition).Exec();
                    }
                    else
                    {

                        Close();
                    }
                }
                else
                {
                    // For other mission types the answer's condition id picks the condition; 0
                    // closes the window, and a condition that is neither a checkpoint nor
                    // satisfied leaves the window open with the answers still shown.
                    if (session.condition != 0)
                    {
                        var condition = m_misson.GetCondition(session.condition);
                        if (condition != null)
                        {
                            // Checkpoint conditions are not sent here; the window records the
                            // choice and opens the chapter battle hall, where the checkpoint is fought.
                            if (condition.type == CONDITION_TYPE.CHECK_POINT)
                            {
                                m_misson.SelectCondition = session.condition;
                                UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
                            }
                            else if (condition.IsSatisfy())
                            {
                                new RqtChapterCompleteMission(session.condition).Exec();
                            }
                        }
                    }
                    else
                    {
                        Close();
                    }
                }
            }
        }
        else
        {
            m_currentSession = session.GetNextSession();
            UpdateDisplay();
        }
    }

    void TouchMaskClick()
    {
        m_contentTxt.text = m_currentSession.Content;
        CompletTalk();
    }

    void NextButtonClick()
    {
        m_currentSession = m_currentSession.GetNextSession();
        UpdateDisplay();
    }

    void ContinueTest()
    {
        // Continues only with a different mission for the same NPC that is either not DEFAULT or
        // already satisfied; every other case, including no current mission, closes the window.
        var mission = Player.Instance.ChapterMission.CurrentMission;
        if (mission == null)
        {
            Close();
            return;
        }
        if (mission != m_misson && mission.GetNPCID() == m_misson.GetNPCID())
        {
            if (mission.type != ChapterMission.DEFAULT || mission.IsSatisfy())
            {
                m_misson = mission;
                m_currentSession = m_misson.GetCurrentSession();

                UpdateDisplay();
                return;
            }
        }
        Close();
    }

    public override void SetInitParams(params object[] args)
    {
        // args[0] must be a ChapterMission, since otherwise the cast yields null and the next line
        // throws.
        m_misson = args[0] as ChapterMission;
        m_currentSession = m_misson.GetCurrentSession();
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is RqtChapterCompleteMission)     //判定成功则进入下一个章节任务
        {
            // Any nonzero code closes the window without moving to another mission.
            if ((requester as RqtChapterCompleteMission).Code == 0)
            {
                ContinueTest();
            }
            else
            {
                Close();
            }
        }
    }

}
