/*
 * Holds template elements by ID and lazily creates one GameObject pool per template, so the IDs
 * used in markup index both arrays. _poolList must be at least as long as _list, because each
 * valid index is read from both.
 */
using UnityEngine;

[System.Serializable]
public class RichTextElementManager : MonoBehaviour
{
    public RichTextElement[] _list;
    public GameObjectPool[] _poolList;

    /// <summary>
    /// 根据index下标获取富文本控件模板
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public RichTextElement GetTemplate(int index)
    {
        if (index < 0 || index >= _list.Length)
        {
            return null;
        }

        return _list[index];
    }

    public GameObject GetInstance(int index)
    {
        var pool = GetPool(index);
        return pool == null ? null : pool.Get();
    }

    public void PutInstance(int index, GameObject obj)
    {
        var pool = GetPool(index);
        if (pool == null) return;

        pool.Put(obj);
    }

    private GameObjectPool GetPool(int index)
    {
        if (index < 0 || index >= _list.Length)
        {
            return null;
        }

        // A missing pool is created on first use from the template's GameObject and cached in its
        // slot. An ID out of range or without a template yields null, which GetInstance passes on
        // and PutInstance ignores.
        var pool = _poolList[index];

        if (pool == null)
        {
            var ori = _list[index];
            if (ori == null)
            {
                return null;
            }

            pool = GameObjectPoolManager.Instance
                .CreatePool(
                string.Format("{0}_el{1}", typeof(RichTextElementManager).Name, index),
                ori.gameObject
            );

            _poolList[index] = pool;
        }

        return pool;
    }
}
