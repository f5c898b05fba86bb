/*
 * Shows one star-requirement row: SetData activates it and sets its text, then lights the point
 * and colours the star only when the given star count reaches this row's serialized threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterBattleStarDesc : MonoBehaviour
{
    [SerializeField]
    private GameObject m_point = null;
    [SerializeField]
    private Core.UIImage m_star = null;
    [SerializeField]
    private Core.UIText m_desc = null;

    [SerializeField]
    private int star = 0;
    /// <summary>
    /// 设置星级描述
    /// </summary>
    public void SetData(int star, string desc)
    {
        gameObject.SetActive(true);
        bool notGray = (star >= this.star);
        m_point.SetActive(notGray);
        m_star.SetGray(!notGray);
        m_desc.text = desc;
    }
}
