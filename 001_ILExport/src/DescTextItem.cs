/*
 * Shows one key/value pair as two texts: the pair's Key goes into the label text and its Value
 * into the value text.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class DescTextItem : MonoBehaviour
{
    /// <summary>
    /// 分类文本,如：伤亡率
    /// </summary>
    [SerializeField]
    protected Text text1 = null;

    /// <summary>
    /// 值，如： 15%
    /// </summary>
    [SerializeField]
    protected Text text2 = null;
    public void SetDesc(Pair<string,string> desc)
    {
        text1.text = desc.Key;
        text2.text = desc.Value;
    }
}
