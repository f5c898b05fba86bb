/*
 * A list row showing one CSDHelp's m_subDesc. A click opens HelpContentWindow with that CSDHelp as
 * its first parameter.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class CommonProblemItem : MonoBehaviour {

    private CSDHelp csdHelp;
    [SerializeField]
    private Text _Problem = null;
    [SerializeField]
    private Clickable clickable = null;

    public CSDHelp CSDHelp
    {
        set
        {
            csdHelp = value;
            UpdateInfo();
        }
        get
        {
            return csdHelp;
        }
    }

    private void Awake()
    {
        clickable.OnClick.AddListener(TouchHandler);
    }

    private void UpdateInfo()
    {
        _Problem.text = csdHelp.m_subDesc;
    }

    private void TouchHandler()
    {
        // HelpContentWindow.SetInitParams reads this object as args[0].
        UIManager.Instance.ShowWindow(WINDOW_DEF.HelpContentWindow, csdHelp);
    }

    public static CommonProblemItem Create(Transform t, CSDHelp CSDHelp)
    {
        GameObject gameObj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/More/CommonProblemItem.prefab");
        CommonProblemItem item = gameObj.GetComponent<CommonProblemItem>();
        // The data is assigned before parenting, so the text is set as soon as the row is created.
        item.CSDHelp = CSDHelp;
        item.transform.SetParent(t, false);
        return item;
    }
}
