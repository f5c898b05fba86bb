/*
 * An editor panel that takes file paths from input fields and reads each file as UTF-8 text. It
 * passes the text to the matching config factory's ParseRawSample, or to
 * Language.DynamicAddLanguage. The panel also slides in and out, starts a mission test by sid, and
 * returns to the main scene. The handlers ignore their text argument and read their own field
 * instead.
 */
using Core;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ChapterEditorLoad : MonoBehaviour 
{
    [SerializeField]
    protected UIInputField mapInput;
    [SerializeField]
    protected UIInputField sessionInput;
    [SerializeField]
    protected UIInputField missionInput;
    [SerializeField]
    protected UIInputField missionConditionInput;
    [SerializeField]
    protected UIInputField languageInput;
    [SerializeField]
    protected UIInputField missionSidInput;


    private bool isShow = false;


    /// <summary>
    /// isShow is flipped before the move, so the first click slides the panel to x 0 and the next
    /// click slides it to -410.
    /// </summary>
    public void SwitchButtonClick()
    {
        Vector2 vector = (transform as RectTransform).anchoredPosition;
        isShow = !isShow;

        if(isShow)
        {
            vector.x = 0;
        }
        else
        {
            vector.x = -410;
        }

        (transform as RectTransform).anchoredPosition = vector;
    }

    /// <summary>
    /// An empty path is skipped silently, and a missing file shows a tip. A file with no content is
    /// not parsed.
    /// </summary>
    public void MapConfigLoad(string text)
    {
        if(IsExists(mapInput.text))
        {
            string str = DynimacLoad(mapInput.text);
            if (!string.IsNullOrEmpty(str))
            {
                ConfigFactory<ChapterMapFactory>.Instance.ParseRawSample(str);
            }
        }
    }

    public void SessionConfigLoad(string text)
    {
        if(IsExists(sessionInput.text))
        {
            string str = DynimacLoad(sessionInput.text);
            if (!string.IsNullOrEmpty(str))
            {
                ConfigFactory<ChapterSessionFactory>.Instance.ParseRawSample(str);
            }
        }
    }

    public void MissionConfigLoad(string text)
    {
        if (IsExists(missionInput.text))
        {
            string str = DynimacLoad(missionInput.text);
            if (!string.IsNullOrEmpty(str))
            {
                ConfigFactory<ChapterMissionFactory>.Instance.ParseRawSample(str);
            }
        }
    }

    public void MissionConditionConfigLoad(string text)
    {
        if (IsExists(missionConditionInput.text))
        {
            string str = DynimacLoad(missionConditionInput.text);
            if (!string.IsNullOrEmpty(str))
            {
                ConfigFactory<ChapterMissionConditionFactory>.Instance.ParseRawSample(str);
            }
        }
    }

    public void LanguageLoad(string text)
    {
        if (IsExists(languageInput.text))
        {
            // Unlike the config loaders, the language text is passed on even when it is empty.
            Language.DynamicAddLanguage(DynimacLoad(languageInput.text));
        }
    }

    public void MissionSidEditor(string text)
    {
        ChapterSessionWindow.ONTEST = true;
        // ONTEST is set before parsing, so it stays true if ushort.Parse throws. ushort.Parse
        // throws on non-numeric text or on values above 65535, such as 70000.
        Player.Instance.ChapterMission.AccpetedMission(ushort.Parse(missionSidInput.text));
    }

    public void BackButtonClick()
    {
        Debug.Log(Language.Trans("##Test"));
        ChapterScene.isEditor = false;
        UIManager.Instance.GotoScene(SCENE_DEF.MainScene, new object[] { });
    }

    /// <summary>
    /// The empty check comes first, so an empty path never shows the tip.
    /// </summary>
    bool IsExists(string path)
    {
        if (string.IsNullOrEmpty(path)) return false;
        if (!File.Exists(path))
        {
            TipsCoontrol.Show("文件不存在！！！！", 24);
            return false;
        }
        return true;
    }

    string DynimacLoad(string path)
    {
        byte[] data = File.ReadAllBytes(path);
        // Encoding.UTF8.GetString keeps a leading byte-order mark as U+FEFF in the returned
        // string.
        string xml = Encoding.UTF8.GetString(data);
        return xml;
    }
    
}
