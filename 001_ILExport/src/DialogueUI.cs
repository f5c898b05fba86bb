/*
 * Shows a dialogue string one line at a time in a prompt-layer prefab. StartDialogue instantiates
 * the prefab, splits the string into lines and role/text pairs, and shows the first line. ShowLine
 * moves to the next line and swaps the speaker name and portrait only when the role changes. It
 * then either writes the whole text at once or resets the typewriter state, which Update advances
 * by one character every m_speed seconds. A click finishes a half-typed line or moves on, and
 * after the last line Close destroys the object and then invokes the callback.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 剧情对话框。对话串形如 "角色:文本|角色:文本"，角色是 DialogueRoleData 的 sid，文本是语言 key；
/// 点击屏幕：逐字显示中则显示整句，否则下一句，最后一句后关闭并回调
/// </summary>
public class DialogueUI : MonoBehaviour, IPointerClickHandler
{
    public enum ShowType
    {
        /// <summary>整句显示</summary>
        Default,
        /// <summary>逐字打印</summary>
        PrintModel,
    }

    [SerializeField]
    protected UIText m_nameTxt = null;
    [SerializeField]
    protected UIText m_contentTxt = null;
    [SerializeField]
    protected RectTransform m_roleRoot = null;

    /// <summary>
    /// Each entry is one line split at the role separator: one element means text only, and with
    /// two or more the role is first and the text key last.
    /// </summary>
    private List<string[]> m_lines = new List<string[]>();
    private int m_index = 0;
    private ShowType m_type = ShowType.Default;
    /// <summary>
    /// Seconds per character in PrintModel; Update adds it back to m_duration after each character.
    /// </summary>
    private float m_speed = 0.05f;
    private Action m_callback = null;

    private GameObject m_role = null;
    /// <summary>
    /// Sid of the speaker shown now, null for a line without a role; ShowLine compares against it
    /// so a run of lines by the same speaker keeps its portrait.
    /// </summary>
    private string m_roleSid = null;
    private string m_content = null;
    /// <summary>
    /// Characters of m_content shown so far; equal to its length means the line is complete, which
    /// Update and OnPointerClick both test.
    /// </summary>
    private int m_printLen = 0;
    private float m_duration = 0;

    public static void StartDialogue(string dialogue, Action callback)
    {
        StartDialogue(dialogue, callback, ShowType.Default, 0.05f);
    }

    public static void StartDialogue(string dialogue, Action callback, ShowType type, float speed)
    {
        StartDialogue(dialogue, callback, type, speed, '|', ':');
    }

    public static void StartDialogue(string dialogue, Action callback, ShowType type, float speed, char lineSplit, char roleSplit)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/DialogueUI.prefab", UIManager.Instance.PromptRoot, false);
        DialogueUI ui = go.GetComponent<DialogueUI>();
        ui.m_type = type;
        ui.m_speed = speed;
        ui.m_callback = callback;
        // RemoveEmptyEntries drops empty lines, e.g. "1:a||2:b" gives two lines, not three.
        string[] lines = dialogue.Split(new char[] { lineSplit }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lines.Length; i++)
        {
            ui.m_lines.Add(lines[i].Split(roleSplit));
        }
        // A dialogue with no lines leaves m_lines empty, so this first ShowLine closes at once and
        // the callback runs.
        ui.ShowLine();
    }

    /// <summary>
    /// 显示当前句，没有句子时直接结束
    /// </summary>
    void ShowLine()
    {
        if (m_index >= m_lines.Count)
        {
            Close();
            return;
        }
        // Post-increment: m_index already points at the next line while this one shows.
        string[] line = m_lines[m_index++];
        // With no separator the whole part is text and the role is null; the text is always the
        // last element, so "5:a:b" shows key "b".
        string roleSid = line.Length > 1 ? line[0] : null;
        m_content = Language.Trans("##" + line[line.Length - 1]);
        // Only a change of speaker replaces the name and portrait; a role line followed by a
        // roleless line clears both.
        if (roleSid != m_roleSid)
        {
            m_roleSid = roleSid;
            if (m_role != null)
            {
                Destroy(m_role);
                m_role = null;
            }
            m_nameTxt.text = "";
            if (roleSid != null)
            {
                DialogueRoleData role = DialogueRoleData.GetConfig(ushort.Parse(roleSid));
                if (role != null)
                {
                    m_nameTxt.text = role.Name;
                    if (!string.IsNullOrEmpty(role.t_prefUrl))
                    {
                        m_role = ResourceManager.Instance.InstantiateSync<GameObject>(role.t_prefUrl, m_roleRoot, false);
                    }
                }
            }
        }

        if (m_type == ShowType.PrintModel)
        {
            // Typewriter mode: the text starts empty and m_duration 0 lets the next Update show
            // the first character at once.
            m_printLen = 0;
            m_duration = 0;
            m_contentTxt.text = "";
        }
        else
        {
            m_printLen = m_content.Length;
            m_contentTxt.text = m_content;
        }
    }

    void Update()
    {
        // Nothing to type once the line is complete, or after Close has cleared m_content.
        if (m_content == null || m_printLen >= m_content.Length)
        {
            return;
        }
        // Countdown with carry-over: with speed 0.05 and a 0.07 s frame, m_duration goes 0 to
        // -0.07 and then to -0.02, so the next frame prints again. At most one character appears
        // per frame.
        m_duration -= Time.deltaTime;
        if (m_duration > 0)
        {
            return;
        }
        m_duration += m_speed;
        m_printLen++;
        m_contentTxt.text = m_content.Substring(0, m_printLen);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The first click on a line still typing shows it whole; only a click after that moves on.
        if (m_content != null && m_printLen < m_content.Length)
        {
            m_printLen = m_content.Length;
            m_contentTxt.text = m_content;
            return;
        }
        ShowLine();
    }

    void Close()
    {
        // Clearing m_content stops Update from typing in the frame before the deferred Destroy
        // takes effect.
        m_content = null;
        // Unparenting removes the dialogue from the UI at once. The callback runs after
        // destruction is scheduled, so a callback that starts another dialogue gets a new
        // instance.
        transform.SetParent(null);
        Destroy(gameObject);
        m_callback?.Invoke();
    }
}
