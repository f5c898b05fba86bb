/*
 * A help window. At Start it builds one CommonProblemItem under the scroll content for each
 * CSDHelp config entry. Every frame it filters those children by the search field. Empty text
 * makes all children visible. Otherwise a child stays active only if its "OrangeText" label
 * contains the typed text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Core;

public class CSDHelpWindow : UIWindow {
    [SerializeField]
    private InputField _SearchContent = null;
    [SerializeField]
    private ScrollRect _ScrollView = null;
    [SerializeField]
    private Button _ContactUsBtn = null;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        Init();
    }

    void Update()
    {
        SearchContent();
    }

    private void Init()
    {
        Dictionary<ushort, CSDHelp> dic = BaseConfig<CSDHelp, CSDHelpFactory>.CreateEntities();
        foreach (var CSDHelp in dic)
        {
            CommonProblemItem item = CommonProblemItem.Create(_ScrollView.content, CSDHelp.Value);
        }
    }

    private void SearchContent()
    {
        // Regex.Escape makes the query literal, so "a.b" matches only the text "a.b", not "axb".
        // The match is case-sensitive.
        Regex regex = new Regex(Regex.Escape(_SearchContent.text));
        if (_SearchContent.text == "")
        {
            for (int i = _ScrollView.content.transform.childCount - 1; i >= 0 ; i--)
            {
                _ScrollView.content.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = _ScrollView.content.transform.childCount - 1 ; i >= 0; i--)
            {
                // Each child must have a descendant path "OrangeText" carrying a UIText. A match
                // anywhere in that label keeps the child active.
                string str = _ScrollView.content.transform.GetChild(i).transform.Find("OrangeText").GetComponent<UIText>().text;
                Match match = regex.Match(str);
                _ScrollView.content.transform.GetChild(i).gameObject.SetActive(match.Success);
            }
        }
    }
}
