/*
 * Shows one answer option: setting Session writes its content into the label, and ClickHandler
 * passes that session to Listener, which ChapterSessionWindow subscribes to.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class SessionAnswerItem : MonoBehaviour
{
    [SerializeField]
    protected Text m_sessionTxt = null;

    private ChapterSession session;
    public ChapterSession Session
    {
        get
        {
            return session;
        }

        set
        {
            session = value;
            m_sessionTxt.text = session.Content;
        }
    }

    public System.Action<ChapterSession> Listener;


    public void ClickHandler()
    {
        if (Listener != null)
        {
            Listener(session);
        }
    }

}
