/*
 * Draws an underline under a UI Text by cloning it as a child and filling the clone with
 * underscores matching the original's width. Every CreateLine overload repeats the same clone,
 * stretch and fill steps and differs only in click handling: a caller action, a map jump via
 * GoToPos, a Clickable with no listener, or no Clickable at all. GoToPos closes all windows, then
 * moves the battle map or, outside that scene, shows a hint.
 */
using UnityEngine.UI;
using UnityEngine;

public class TextLineUtils
{

    public static void CreateLine(Text txt, UnityEngine.Events.UnityAction action)
    {
        if (txt == null)
            return;

        // Instantiate copies the Text's GameObject with its font and size settings, so the
        // underscore width is measured in the original's font.
        Text line = GameObject.Instantiate(txt);
        line.name = "Underline";
        line.transform.SetParent(txt.transform);
        // Zero offsets with anchors from 0 to 1 stretch the clone over its parent Text's rect, so
        // the underscores cover the same area.
        RectTransform rt = line.rectTransform;
        rt.anchoredPosition3D = Vector3.zero;
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.anchorMin = Vector2.zero;

        line.text = "_";
        // count is the original width divided by one underscore's width, rounded: a 100 px text
        // with 8 px underscores gives 12.5, which Mathf.Round turns into 12.
        float single_width = line.preferredWidth;
        float txt_width = txt.preferredWidth;
        int count = (int)Mathf.Round(txt_width / single_width) ;

        // Starts at 1 because the text already holds one underscore; when count is 0 or 1 the line
        // keeps that single underscore.
        for (int i = 1; i < count; i++)
        {
            line.text += "_";           
        }
        
        Clickable clickable = line.gameObject.AddComponent<Clickable>();
        clickable.OnClick.AddListener(action);
    }

    public static void CreateLine(UnityEngine.UI.Text txt, int x, int y, ushort sid)
    {
        if (txt == null)
            return;

        UnityEngine.UI.Text line = GameObject.Instantiate(txt);
        line.name = "Underline";
        line.transform.SetParent(txt.transform);
        RectTransform rt = line.rectTransform;
        rt.anchoredPosition3D = Vector3.zero;
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.anchorMin = Vector2.zero;

        line.text = "_";
        float single_width = line.preferredWidth;
        float txt_width = txt.preferredWidth;
        int count = (int)Mathf.Round(txt_width / single_width);

        for (int i = 1; i < count; i++)
        {
            line.text += "_";
        }

        // Adds 0.5 to both integer coordinates; GoToPos removes it again in one branch.
        Vector2 v = new Vector2(x + 0.5f, y + 0.5f);
        
        Clickable clickable = line.gameObject.AddComponent<Clickable>();
        // The lambda captures v and sid, so each underline jumps to its own position.
        clickable.OnClick.AddListener(() => GoToPos(v, sid));
    }

    public static void CreateLine(UnityEngine.UI.Text txt, int x, int y)
    {
        if (txt == null)
            return;

        UnityEngine.UI.Text line = GameObject.Instantiate(txt);
        line.name = "Underline";
        line.transform.SetParent(txt.transform);
        RectTransform rt = line.rectTransform;
        rt.anchoredPosition3D = Vector3.zero;
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.anchorMin = Vector2.zero;

        line.text = "_";
        float single_width = line.preferredWidth;
        float txt_width = txt.preferredWidth;
        int count = (int)Mathf.Round(txt_width / single_width);

        for (int i = 1; i < count; i++)
        {
            line.text += "_";
        }

        Vector2 v = new Vector2(x + 0.5f, y + 0.5f);

        Clickable clickable = line.gameObject.AddComponent<Clickable>();
    }

    private static void GoToPos(Vector2 v, ushort sid)
    {
        UIManager.Instance.CloseAllWindows();
        // A click moves the map only in the battle map scene; elsewhere a hint is raised with sid.
        if (UIManager.Instance.CurrentSceneName == SCENE_DEF.BattleMapScene)
        {
            // When IsStateBySMiracle is true, the 0.5 offset is removed so EnterMap receives the
            // original integers; otherwise it receives the offset coordinates.
            if (MapMiracleManager.Instance.IsStateBySMiracle(sid))
            {
                v.x -= 0.5f;
                v.y -= 0.5f;
                MapManager.Instance.EnterMap(v, false);
            }
            else
                MapManager.Instance.EnterMap(v, false);
        }
        else
            HintExtendManger.Instance.Hint((HintConst)1004, sid);
    }

    /// <summary>
    /// Closes all windows and enters the map at integer coordinates.
    /// </summary>
    private static void GoToPosition(int x, int y)
    {
        UIManager.Instance.CloseAllWindows();
        MapManager.Instance.EnterMap(x, y, false);
    }

    /// <summary>
    /// Underline only, with no Clickable attached, so it does not react to clicks.
    /// </summary>
    public static void CreateLine(Text txt)
    {
        if (txt == null)
            return;

        Text line = GameObject.Instantiate(txt);
        line.name = "Underline";
        line.transform.SetParent(txt.transform);
        RectTransform rt = line.rectTransform;
        rt.anchoredPosition3D = Vector3.zero;
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.anchorMin = Vector2.zero;

        line.text = "_";
        float single_width = line.preferredWidth;
        float txt_width = txt.preferredWidth;
        int count = (int)Mathf.Round(txt_width / single_width);

        for (int i = 1; i < count; i++)
        {
            line.text += "_";
        }
    }
}
