/*
 * Holds one dialogue line of a chapter: its translated text and speaker name, plus links to what
 * follows. The link is either a single next line through t_nextSession or a list of answer lines
 * through t_answer. The chain is walked with GetNextSession and GetAnswers, and IsLast reports
 * when neither link exists.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
//编写数据类时请带上 public class，并用中文注释，给类和变量添加上summary。

// for文 请使用--i
// if条件尽量亲切

public class ChapterSessionFactory : ConfigFactory<ChapterSessionFactory>
{
}

public class ChapterSession : BaseConfig<ChapterSession, ChapterSessionFactory>
{
    protected readonly string t_content;

    protected readonly string t_npcName;

    public readonly string npcPhoto;

    protected readonly ushort[] t_answer;

    protected readonly ushort t_nextSession;

    public readonly ushort condition;

    public readonly int npc;


    /// <summary>
    /// 内容
    /// </summary>
    public string Content
    {
        get
        {
            // A non-zero condition supplies its description as format arguments for the translated
            // text.
            if (condition != 0)
            {
                string[] desc = ChapterMissionCondition.GetConfig(condition).GetDescription();
                if (desc != null)
                {
                    return Language.Trans("##" + t_content, desc);
                }
            }
            return Language.Trans("##" + t_content);
        }
    }

    /// <summary>
    /// 人物名称
    /// </summary>
    public string NpcName
    {
        get { return Language.Trans("##" + t_npcName); }
    }

    /// <summary>
    /// 判断是否是最后一句对话
    /// </summary>
    public bool IsLast()
    {
        // An empty t_answer array is not null, so a line with such an array does not count as
        // last.
        return t_nextSession == 0 && t_answer == null;
    }

    /// <summary>
    /// 获取下一句对话
    /// </summary>
    public ChapterSession GetNextSession()
    {
        // Zero marks the absence of a next line.
        if (t_nextSession == 0)
        {
            return null;
        }
        return ChapterSession.CreateEntity(t_nextSession);
    }

    public List<ChapterSession> GetAnswers()
    {
        if (t_answer == null)
        {
            return null;
        }

        // Answers keep the order of t_answer; when there are none the method returns null rather
        // than an empty list.
        List<ChapterSession> sessions = new List<ChapterSession>(t_answer.Length);

        for (int i = 0; i < t_answer.Length; ++i)
        {
            sessions.Add(ChapterSession.CreateEntity(t_answer[i]));
        }

        return sessions;
    }
}
