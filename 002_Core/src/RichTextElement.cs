/*
 * A component on a template prefab that sizes its placeholder during parsing and later places its
 * pooled instances. During parsing, ParseParamString is called on the template to turn a
 * space-separated key=value string into a size and an optional ParamsInfo, which travels in
 * PrefabInfo.UserData. After the mesh pass, SetParams on an instance centres it between the
 * record's render points and applies that size and offset.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class RichTextElement : MonoBehaviour
{
    /// <summary>
    /// The recognised parameter keys. A width or height value may also be the word fontsize, which
    /// stands for the host's font size.
    /// </summary>
    public const string PARAM_OFFSET_X = "offsetx"; // number
    public const string PARAM_OFFSET_Y = "offsety"; // number
    public const string PARAM_WIDTH = "width"; // +number
    public const string PARAM_HEIGHT = "height"; // +number
    public const string PARAM_FONT_SIZE = "fontsize"; // +number

    /// <summary>
    /// 特殊参数信息(目前完全可拓展的特性)
    /// </summary>
    protected class ParamsInfo
    {
        /// <summary>
        /// The size and offset parsed from the parameters. It is only created when at least one
        /// known key appears.
        /// </summary>
        protected Vector2 _offset;
        protected Vector2 _size;

        public Vector2 Offset
        {
            get { return _offset; }
        }

        public Vector2 Size
        {
            get { return _size; }
        }

        public ParamsInfo(Vector2 offset, Vector2 size)
        {
            _offset = offset;
            _size = size;
        }
    }

    protected RichText.PrefabInfo _info;
    protected RichText _uiHost;

    /// <summary>
    /// 控件显示等信息(一般不会使用)
    /// </summary>
    public RichText.PrefabInfo Info
    {
        get
        {
            return _info;
        }
    }

    /// <summary>
    /// 富文本控件绑定(目前用的少)
    /// </summary>
    public RichText UiHost
    {
        get
        {
            return _uiHost;
        }
    }

    /// <summary>
    /// 设置自定以数据
    /// </summary>
    /// <param name="uiHost"></param>
    /// <param name="info"></param>
    /// <returns></returns>
    public virtual RichTextElement SetParams(RichText uiHost, RichText.PrefabInfo info)
    {
        _info = info;
        _uiHost = uiHost;

        // The midpoint of the two recorded corners is the quad's centre in the host's local space,
        // and the instance is parented there.
        transform.localPosition = (_info.LTPosition + _info.RBPosition) * 0.5f;

        // mesh生成遇到特殊的特殊参数替代的处理
        if (_info.UserData != null)
        {
            // UserData exists only when the parameters set a size or offset. It replaces the size,
            // and its offset is added to the anchored position after the centring above.
            var paramsInfo = _info.UserData as ParamsInfo;
            var rect = GetComponent<RectTransform>();
            rect.sizeDelta = paramsInfo.Size;
            rect.anchoredPosition += paramsInfo.Offset;
        }

        return this;
    }

    /// <summary>
    /// 解析可拓展类型字符: 默认为矩形的大小
    /// </summary>
    /// <returns></returns>
    public virtual Vector2 ParseParamString(string paramString, RichText uiHost, out object userData)
    {
        // With no parameter text, the template's own rect size is used and no userData is made.
        if (!string.IsNullOrEmpty(paramString))
        {
            ParamsInfo ret;
            var retVec = _ParseParamString(paramString, uiHost, out ret);
            userData = ret;
            return retVec;
        }
        else
        {
            userData = null;
            return (transform as RectTransform).rect.size;
        }
    }

    protected virtual Vector2 _ParseParamString(string paramString, RichText uiHost, out ParamsInfo userData)
    {
        // The template's rect size is both the fallback result and the aspect ratio used when only
        // one dimension is given.
        var defSize = (transform as RectTransform).rect.size;

        if (!string.IsNullOrEmpty(paramString))
        {
            var paramDict = String2Dictionary(paramString);

            // withParam records whether any known key was found. Unknown keys alone keep the
            // template size and leave userData null.
            bool withParam = false;

            var offsetX = 0.0f;
            var offsetY = 0.0f;
            var width = float.NaN;
            var height = float.NaN;

            string valueString;

            if (paramDict.TryGetValue(PARAM_OFFSET_X, out valueString))
            {
                withParam = true;
                offsetX = float.Parse(valueString, CultureInfo.InvariantCulture);
            }

            if (paramDict.TryGetValue(PARAM_OFFSET_Y, out valueString))
            {
                withParam = true;
                offsetY = float.Parse(valueString, CultureInfo.InvariantCulture);
            }

            if (paramDict.TryGetValue(PARAM_WIDTH, out valueString))
            {
                withParam = true;
                // Example: with a font size of 24, "width=fontsize" gives 24. Other values are
                // parsed with the invariant culture, so the decimal separator is '.'.
                width = valueString == PARAM_FONT_SIZE ? uiHost.fontSize : float.Parse(valueString, CultureInfo.InvariantCulture);
            }

            if (paramDict.TryGetValue(PARAM_HEIGHT, out valueString))
            {
                withParam = true;
                height = valueString == PARAM_FONT_SIZE ? uiHost.fontSize : float.Parse(valueString, CultureInfo.InvariantCulture);
            }

            if (withParam)
            {
                // A missing dimension is derived from the other with the template's aspect ratio.
                // Example: a 100 by 50 template with "height=20" gets width 40, and with
                // "width=30" it gets height 15.
                if (float.IsNaN(width))
                {
                    // 默认尺寸等比
                    if (float.IsNaN(height))
                    {
                        width = defSize.x;
                        height = defSize.y;
                    }
                    // 只有高约束
                    else
                    {
                        width = height * (defSize.x / defSize.y);
                    }
                }
                else
                {
                    if (float.IsNaN(height))// 只有宽约束
                    {
                        height = width * (defSize.y / defSize.x);
                    }
                }

                userData = new ParamsInfo(new Vector2(offsetX, offsetY), new Vector2(width, height));

                return new Vector2(width, height);
            }
        }

        userData = null;

        return defSize;
    }

    protected virtual Dictionary<string, string> String2Dictionary(string paramString)
    {
        var dict = new Dictionary<string, string>();

        // The string must be key=value pairs separated by single spaces. A repeated key makes
        // Dictionary.Add throw. An item without '=', including the empty item made by two spaces
        // in a row, makes kv[1] throw. Text after a second '=' in one item is dropped.
        var items = paramString.Split(' ');

        foreach (var item in items)
        {
            var kv = item.Split('=');
            dict.Add(kv[0], kv[1]);
        }

        return dict;
    }
}
