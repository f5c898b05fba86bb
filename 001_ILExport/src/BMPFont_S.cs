/*
 * Draws a string as a row of child UIImage objects, one per character, with each character's
 * sprite looked up in a map built lazily from the paired sprites array and codeText string.
 * Setting Text rebuilds the row: existing images are reused by position, new ones are created for
 * extra characters, and surplus ones are destroyed. The gray flag is kept apart from the images,
 * so it survives a rebuild and is reapplied after each non-empty one.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

public class BMPFont_S : MonoBehaviour
{
    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            // Setting the same string again skips the rebuild; since text starts null, assigning
            // null first does nothing.
            if (text == value)
                return;
            text = value;
            UpdateDisplay();
        }
    }

    #region 属性

    //Sprite中精灵数量要与文本对应
    [SerializeField]
    private Sprite[] sprites = null;

    //Sprite中精灵下对应的字符
    [SerializeField]
    private string codeText = null;

    //最终显示的字符
    private string text;

    //英文和中文的字符图达
    private Dictionary<string, Sprite> spdic = null;

    List<UIImage> images = null;
    #endregion

    #region 方法
    private void InitSpriteDictinoary()
    {
        if (sprites.Length != codeText.Length)
            Debug.LogError("精灵数量和编码数量不一致");

        spdic = new Dictionary<string, Sprite>(codeText.Length);

        for (int i = 0; i < codeText.Length; i++)
        {
            // Character i of codeText maps to sprites[i]; each character may appear only once,
            // since Dictionary.Add throws on a repeated key.
            spdic.Add(codeText.Substring(i, 1), sprites[i]);
        }
    }

    private void UpdateDisplay()
    {
        if (spdic == null)
        {
            InitSpriteDictinoary();
        }

        if (string.IsNullOrEmpty(text))
        {
            Clear();
            return;
        }

        if (images == null)
        {
            images = new List<UIImage>();
        }

        int len = text.Length;
        // Count is taken before the loop so the trim below only covers images that already
        // existed; e.g. 5 old images and text "12" removes indices 4 down to 2.
        int imgCount = images.Count;

        for (int i = 0; i < len; i++)
        {
            string s = text.Substring(i, 1);
            if (spdic.ContainsKey(s))
            {
                if (i < images.Count)
                {
                    images[i].name = "bmpfont_s_" + s;
                    images[i].sprite = spdic[s];
                    images[i].raycastTarget = false;
                    images[i].SetNativeSize();
                }
                else
                {
                    GameObject go = new GameObject();
                    go.name = "bmpfont_s_" + s;
                    go.AddComponent<RectTransform>().SetParent(transform, false);
                    UIImage image = go.AddComponent<UIImage>();
                    image.sprite = spdic[s];
                    // 显示原大小
                    image.SetNativeSize();
                    images.Add(image);
                }
            }
            else
            {
                Debug.LogErrorFormat("图片字体，没找到 字符 {0} 对应的精灵", s);
            }
        }

        if (len < imgCount)
        {
            for (int k = imgCount - 1; k >= len; k--)
            {
                UIImage image = images[k];
                // Detaching first takes the image out of the layout at once, because Destroy only
                // takes effect at the end of the frame.
                image.transform.SetParent(null);
                images.RemoveAt(k);
                GameObject.Destroy(image.gameObject);
            }
        }

        SetGray(_isGray, true);
    }

    bool _isGray = false;
    public void SetGray(bool value, bool all = true)
    {
        _isGray = value;
        if (images == null)
        {
            return;
        }

        for (int i = 0, iMax = images.Count; i < iMax; ++i)
        {
            images[i].SetGray(value, all);
        }
    }

    private void Clear()
    {
        if (images == null)
        {
            return;
        }

        for (int k = images.Count - 1; k >= 0; k--)
        {
            UIImage image = images[k];
            image.transform.SetParent(null);
            GameObject.Destroy(image.gameObject);
        }
        images.Clear();
    }
    #endregion
}
