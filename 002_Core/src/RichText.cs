/*
 * A UGUI Text whose text property accepts element markup. Setting it runs CustomElementParser,
 * stores the parsed string and fills elementInfoList with pooled records. During mesh population,
 * each record's vertex range is matched against the generated quads. That gives prefab and emoji
 * records their corner positions and hyperlink records their click boxes. Each mesh pass starts a
 * coroutine that replaces the spawned prefab and emoji objects on the next frame, and pointer
 * clicks are tested against the hyperlink boxes.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;

using Type = System.Type;
using Action = System.Action;
using HideFlags = UnityEngine.HideFlags;
using IEnumerator = System.Collections.IEnumerator;
using Encoding = System.Text.Encoding;
using ICollection = System.Collections.ICollection;

/// <summary>
/// 富文本控件自定义格式字符串解析器<br />
/// 
/// *****************************替代内容****************************<br />
/// 多媒体元素: [^TemplateIndex|ParamsString]<br />
/// 超链接元素: [^-1|Content$ParamsString]<br />
/// 表情元素: .....各种UTF8表情文本内容<br />
/// **********************************************************<br />
/// </summary>
public class RichText : Text, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Selects the record class and decides how HandleRichElement and UpdateRichElements treat a
    /// record.
    /// </summary>
    public enum ElementType
    {
        Prefab, Hyperlink, Emoji
    }

    /// <summary>
    /// 元素简单信息
    /// </summary>
    public class ElementInfo
    {
        protected ElementType _type;
        /// <summary>
        /// 元素在VerterHelper中开始位置
        /// </summary>
        protected int _vertIndex;
        /// <summary>
        /// 元素在VerterHelper结束开始位置
        /// </summary>
        protected int _vertEndIndex;

        /// <summary>
        /// Vertex indices are four times the output character index. The end index is exclusive
        /// and, like the start, a multiple of four.
        /// </summary>
        public ElementInfo(ElementType type, int vertIndex, int vertEndIndex)
        {
            _type = type;
            _vertIndex = vertIndex;
            _vertEndIndex = vertEndIndex;
        }

        public ElementType Type
        {
            get { return _type; }
        }

        internal int VertIndex
        {
            get { return _vertIndex; }
        }

        internal int VertEndIndex
        {
            get { return _vertEndIndex; }
        }
    }

    /// <summary>
    /// Record for a template element: the template ID, its parameter text, the userData built by
    /// the template, and the two corners of its quad, which RichTextElement.SetParams uses to place
    /// the instance.
    /// </summary>
    public class PrefabInfo : ElementInfo, IReference
    {
        protected int _templateIndex;
        protected string _paramsString;
        protected Vector3 _ltPosition;
        protected Vector3 _rbPosition;
        protected object _userData;

        public PrefabInfo()
            : base(ElementType.Prefab, 0, 0)
        {
        }

        /// <summary>
        /// HandleRichElement calls this with corner vertices 0 and 2 of the element's first quad,
        /// already scaled by 1 / pixelsPerUnit, so both are in the mesh's local space.
        /// </summary>
        internal void SetRenderPoints(Vector3 ltPosition, Vector3 rbPosition)
        {
            _ltPosition = ltPosition;
            _rbPosition = rbPosition;
        }

        /// <summary>
        /// 设置必需参数<br />
        /// * 不使用构造函数的方式是为了便于复用
        /// </summary>
        /// <param name="templateIndex"></param>
        /// <param name="paramsString"></param>
        /// <param name="vertIndex"></param>
        /// <param name="vertEndIndex"></param>
        /// <param name="userData"></param>
        /// <returns></returns>
        public PrefabInfo SetParams(int templateIndex, string paramsString, int vertIndex, int vertEndIndex, object userData)
        {
            _templateIndex = templateIndex;
            _paramsString = paramsString;
            _vertIndex = vertIndex;
            _vertEndIndex = vertEndIndex;
            _userData = userData;

            return this;
        }

        public void Clear()
        {
        }

        public int TemplateIndex { get { return _templateIndex; } }
        public string ParamsString { get { return _paramsString; } }

        internal Vector3 LTPosition { get { return _ltPosition; } }
        internal Vector3 RBPosition { get { return _rbPosition; } }

        public object UserData { get { return _userData; } }
    }

    /// <summary>
    /// Record for a hyperlink: its visible content, the parameter text after '$', and the click
    /// boxes that HandleRichElement rebuilds on every mesh pass.
    /// </summary>
    public class HyperlinkInfo : ElementInfo, IReference
    {
        /// <summary>
        /// 超链接显示内容
        /// </summary>
        protected string _content;
        protected string _paramsString;
        /// <summary>
        /// 超链接box(由之前多个不同行的box组成)
        /// </summary>
        protected readonly List<Bounds> _boxes = new List<Bounds>();

        public HyperlinkInfo()
            : base(ElementType.Hyperlink, 0, 0)
        {
        }

        /// <summary>
        /// 设置必需参数<br />
        /// * 不使用构造函数的方式是为了便于复用
        /// </summary>
        public HyperlinkInfo SetParams(string content, string paramsString, int vertIndex, int vertEndIndex)
        {
            _content = content;
            _paramsString = paramsString;
            _vertIndex = vertIndex;
            _vertEndIndex = vertEndIndex;

            return this;
        }

        public void Clear()
        {
        }

        public string Content
        {
            get { return _content; }
        }

        public string ParamsString
        {
            get { return _paramsString; }
        }

        internal List<Bounds> Boxes { get { return _boxes; } }
    }

    public class EmojiInfo : ElementInfo, IReference
    {
        protected string _emojiChar;
        protected Sprite _charSprite;
        protected Vector3 _ltPosition;
        protected Vector3 _rbPosition;

        public EmojiInfo()
            : base(ElementType.Emoji, 0, 0)
        {
        }

        internal void SetRenderPoints(Vector3 ltPosition, Vector3 rbPosition)
        {
            _ltPosition = ltPosition;
            _rbPosition = rbPosition;
        }

        /// <summary>
        /// 设置必需参数<br />
        /// * 不使用构造函数的方式是为了便于复用
        /// </summary>
        /// <param name="emojiChar"></param>
        /// <param name="charSprite"></param>
        /// <param name="vertIndex"></param>
        /// <param name="vertEndIndex"></param>
        /// <returns></returns>
        public EmojiInfo SetParams(string emojiChar, Sprite charSprite, int vertIndex, int vertEndIndex)
        {
            _emojiChar = emojiChar;
            _charSprite = charSprite;
            _vertIndex = vertIndex;
            _vertEndIndex = vertEndIndex;

            return this;
        }

        public void Clear()
        {
        }

        /// <summary>
        /// The hex code point of the first character of the emoji text, with a surrogate pair
        /// combined into one code point; it is used as the spawned object's name. For "A" it would
        /// be "41".
        /// </summary>
        internal string CharUTF32Code
        {
            get
            {
                return char.ConvertToUtf32(_emojiChar, 0).ToString("x");
            }
        }

        internal string EmojiChar { get { return _emojiChar; } }
        internal Sprite CharSprite { get { return _charSprite; } }

        internal Vector3 LTPosition
        {
            get { return _ltPosition; }
        }

        internal Vector3 RBPosition
        {
            get { return _rbPosition; }
        }
    }

    /// <summary>
    /// Records from the last parse, in text order. HandleRichElement walks this list in step with
    /// the vertices, so its order must match the output order.
    /// </summary>
    protected readonly List<ElementInfo> elementInfoList = new List<ElementInfo>();

    /// <summary>
    /// The objects spawned for the records, kept so ClearElementList can return them to their
    /// pools.
    /// </summary>
    protected readonly List<RichTextElement> prefabElementList = new List<RichTextElement>();
    protected readonly List<RichTextEmoji> emojiElementList = new List<RichTextEmoji>();

    /// <summary>Inspector属性面板上无法为父类属性字段赋值的特性适配</summary>
    public RichTextElementManager _richTextElementManager = null;

    public RichTextElementManager RichTextElementManager
    {
        get { return _richTextElementManager; }
        set { _richTextElementManager = value; }
    }

    private System.Action<HyperlinkInfo> _hyperlinkEvent = null;

    /// <summary>
    /// 超链接触发响应
    /// </summary>
    public event System.Action<HyperlinkInfo> HyperlinkEvent
    {
        // The handler is removed before it is added, so adding it a second time through this
        // accessor still leaves it running once per click.
        add
        {
            _hyperlinkEvent -= value;
            _hyperlinkEvent += value;
        }
        remove
        {
            _hyperlinkEvent -= value;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Template elements are resolved and pooled through this manager during parsing and in
        // ClearElementList, so it has to be assigned in the Inspector.
        if (_richTextElementManager == null)
        {
            Debug.LogErrorFormat("{0} did not specify!", typeof(RichTextElementManager).Name);
        }
    }

    /// <summary>
    /// 重写属性内联文本处理符
    /// </summary>
    public override string text
    {
        get
        {
            // m_Text holds the parsed output with its quad tags, not the markup that was assigned.
            return m_Text;
        }

        // 设置
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                // Assigning null or empty text to a control that is already empty does nothing.
                // Otherwise the empty branch still parses, so the old objects and records are
                // released.
                if (string.IsNullOrEmpty(m_Text))
                {
                    return;
                }

                m_Text = ParseText(ref value);

                this.SetVerticesDirty();
            }
            else if (m_Text != value)
            {
                m_Text = ParseText(ref value);

                this.SetVerticesDirty();
                this.SetLayoutDirty();
            }
        }
    }

    protected string ParseText(ref string text)
    {
        // Spawned objects go back first, because ClearElementList reads each object's record for
        // its template ID.
        ClearElementList();
        CustomElementParser.ClearElementInfoList(elementInfoList);

        // 非空短路
        if (string.IsNullOrEmpty(text))
        {
            return "";
        }

        var buildText = CustomElementParser.ParseText(text, elementInfoList, this, _richTextElementManager);

        return buildText;
    }

    #region 超链接点击触发事件逻辑

    public void OnPointerClick(PointerEventData eventData)
    {
        // 只响应左键点击
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        // 获取控件内的本地点击坐标
        Vector2 clickedPoint;
        // The local click point is in the same space as the boxes, which were built from the mesh
        // vertices.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out clickedPoint);

        // 循环判断可点击的超链接方形框体是否碰撞
        foreach (var elementInfo in elementInfoList)
        {
            if (elementInfo.Type != ElementType.Hyperlink) continue;

            var hyperlink = elementInfo as HyperlinkInfo;

            // The first box that contains the point fires the event and ends the search, so where
            // links overlap only the earlier one in text order is reported.
            foreach (Bounds box in hyperlink.Boxes)
            {
                if (box.Contains(clickedPoint))
                {
                    Debug.LogFormat("Trigger hyperlink => content:{0},paramsString:{1}", hyperlink.Content, hyperlink.ParamsString);
                    // 超链接上报
                    if (_hyperlinkEvent != null) _hyperlinkEvent(hyperlink);
                    return;
                }
            }
        }
    }

    #endregion

    #region 多媒体元素渲染逻辑

    /// <summary>
    /// 添加顶点信息到控件上<br />
    /// </summary>
    /// <param name="toFill"></param>
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        // Without a font no mesh is built, and the element objects are not refreshed.
        if (font == null)
        {
            return;
        }

        m_DisableFontTextureRebuiltCallback = true;

        Vector2 size = rectTransform.rect.size;
        TextGenerationSettings generationSettings = GetGenerationSettings(size);

        cachedTextGenerator.PopulateWithErrors(m_Text, generationSettings, gameObject);

        // 获取顶点原始信息 4个float拼合一个UIVertex 顶点总数量应该与 字符总数量*4 匹配
        IList<UIVertex> verts = cachedTextGenerator.verts;
        float num = 1f / pixelsPerUnit;
        int count = verts.Count - 4;

        // 多媒体元素遍历下标
        int elInfoIndex = 0;
        int elInfoCount = elementInfoList.Count;
        // nextVertIndex is the first vertex of the next record to reach, or -1 when none remain.
        // -1 never equals a quad start, so HandleRichElement then does nothing.
        int nextVertIndex = elInfoIndex < elInfoCount ? elementInfoList[elInfoIndex].VertIndex : -1;

        // 左上角x,y坐标 相对left top屏蔽偏移
        Vector2 pixelOffset = new Vector2(verts[0].position.x, verts[0].position.y) * num;
        // pixelOffset is how far the first vertex moves when PixelAdjustPoint snaps it. A non-zero
        // offset is added to every vertex, so the whole text shifts together.
        pixelOffset = PixelAdjustPoint(pixelOffset) - pixelOffset;

        toFill.Clear();

        // left top坐标有偏移
        if (pixelOffset != Vector2.zero)
        {
            for (int vertexIndex = 0; vertexIndex < count; vertexIndex++)
            {
                // vertexIndex & 3 is the corner within the current quad. When it reaches 3 the
                // quad is complete and can be checked and emitted.
                int num2 = vertexIndex & 3;

                m_TempVerts[num2] = verts[vertexIndex];
                m_TempVerts[num2].position *= num;
                m_TempVerts[num2].position.x += pixelOffset.x;
                m_TempVerts[num2].position.y += pixelOffset.y;

                // 添加一个quad的显示信息
                if (num2 == 3)
                {
                    // 替代符查询并渲染
                    HandleRichElement(ref vertexIndex, ref elInfoIndex, elInfoCount, ref nextVertIndex);

                    toFill.AddUIVertexQuad(m_TempVerts);
                }
            }
        }
        // left top坐标没有偏移
        else
        {
            for (int vertexIndex = 0; vertexIndex < count; vertexIndex++)
            {
                int num2 = vertexIndex & 3;

                m_TempVerts[num2] = verts[vertexIndex];
                m_TempVerts[num2].position *= num;

                if (num2 == 3)
                {
                    // HandleRichElement may zero the quad's UVs before it is added, and may move
                    // vertexIndex forward past the rest of an element's vertices.
                    HandleRichElement(ref vertexIndex, ref elInfoIndex, elInfoCount, ref nextVertIndex);

                    toFill.AddUIVertexQuad(m_TempVerts);
                }
            }
        }

        m_DisableFontTextureRebuiltCallback = false;

        // Each mesh pass starts a coroutine that rebuilds the element objects from the records,
        // which now hold their render points.
        StartCoroutine(UpdateRichElements());
    }

    /// <summary>
    /// <para>
    /// 如果有多媒体替代符则顶点上展示搬运替代的模块队列: emoji/超链接/自定义prefab.<br />
    /// 4个顶点完成一个quad渲染流程.<br />
    /// "vertIndex-(startVertIndex+1)*4"代表了当前字符的4个顶点下标
    /// </para>
    /// <para>
    /// !! 4个quad(4个顶点)处理1个字符. 从左上开始循环.
    /// </para>
    /// <para>
    /// --3----2--<br />
    /// -|      |-<br />
    /// --0----1--<br />
    /// </para>
    /// </summary>
    /// <param name="vertIndex"></param>
    protected void HandleRichElement(ref int vertIndex, ref int elementIndex, int elementCount, ref int elementVertIndex)
    {
        // startVertIndex is the first vertex of the quad just completed. Work happens only when it
        // equals the start of the next expected record, so records are consumed strictly in order.
        var startVertIndex = vertIndex - 3;
        if (startVertIndex == elementVertIndex)
        {
            var elementInfo = elementInfoList[elementIndex];
            var type = elementInfo.Type;

            // multimedia element
            if (type == ElementType.Prefab)
            {
                // 左上 右上 右下 左下
                m_TempVerts[0].uv0 =
                m_TempVerts[1].uv0 =
                m_TempVerts[2].uv0 =
                m_TempVerts[3].uv0 =
                    Vector2.zero;

                // The kept quad's UVs are all zero. Its corner vertices 0 and 2 become the
                // record's render points, and the spawned object is centred between them.
                var renderInfo = (elementInfo as PrefabInfo);
                renderInfo.SetRenderPoints(m_TempVerts[0].position, m_TempVerts[2].position);

                // Setting vertIndex to VertEndIndex - 1 lets the loop's increment land on
                // VertEndIndex, so the vertices of the tag's other characters are never added.
                // Example: for a record from 20 to 80, the quad at 20 to 23 is kept and the loop
                // continues at 80.
                vertIndex = elementInfo.VertEndIndex - 1;
                elementVertIndex = (++elementIndex) < elementCount ? elementInfoList[elementIndex].VertIndex : -1;
            }
            // emoji
            else if (type == ElementType.Emoji)
            {
                // 左上 右上 右下 左下
                m_TempVerts[0].uv0 =
                m_TempVerts[1].uv0 =
                m_TempVerts[2].uv0 =
                m_TempVerts[3].uv0 =
                    Vector2.zero;

                var renderInfo = (elementInfo as EmojiInfo);
                renderInfo.SetRenderPoints(m_TempVerts[0].position, m_TempVerts[2].position);

                vertIndex = elementInfo.VertEndIndex - 1;
                elementVertIndex = (++elementIndex) < elementCount ? elementInfoList[elementIndex].VertIndex : -1;
            }
            // hyperlink
            else if (type == ElementType.Hyperlink)
            {
                var hyperlink = elementInfo as HyperlinkInfo;
                var boxes = hyperlink.Boxes;

                // A pooled record keeps the boxes from its previous use, so they are dropped when
                // the link's first quad comes round.
                if (startVertIndex == hyperlink.VertIndex)
                {
                    boxes.Clear();
                }

                var box = new Bounds(m_TempVerts[0].position, Vector3.zero);
                box.Encapsulate(m_TempVerts[2].position);

                // 折行的拆分box 和原box的考虑
                if (boxes.Count > 0)
                {
                    var lastBox = boxes[boxes.Count - 1];

                    // If a quad does not start to the right of the last box's left edge, the link
                    // has wrapped onto a new line and the quad opens a new box; otherwise the last
                    // box grows to include it. Bounds is a struct, so the grown copy is written
                    // back.
                    if (lastBox.min.x >= box.min.x)
                    {
                        boxes.Add(box);
                    }
                    else
                    {
                        lastBox.Encapsulate(box);
                        boxes[boxes.Count - 1] = lastBox;
                    }
                }
                else
                {
                    boxes.Add(box);
                }

                // Hyperlinks are visited quad by quad. The expected start moves on by 4 until the
                // next quad would reach VertEndIndex, and then moves to the next record. Example:
                // a link from 40 to 52 is visited at 40, 44 and 48.
                elementVertIndex = startVertIndex + 4 < hyperlink.VertEndIndex
                    ? elementVertIndex + 4
                    : (++elementIndex) < elementCount ? elementInfoList[elementIndex].VertIndex : -1;
            }
        }
    }

    /// <summary>
    /// 替换字符转换成可视物体:<br />
    /// 语法: [^ElementIndex|ParamsString] 或 [^-1|Content$ParamsString]
    /// </summary>
    /// <returns></returns>
    protected IEnumerator UpdateRichElements()
    {
        // The yield defers the work to the next frame, outside the mesh pass that started it.
        yield return null;

        // Objects from an earlier run are returned first, so only the latest run's objects remain
        // even when several runs were started.
        ClearElementList();

        var prefabMgr = _richTextElementManager;
        var emojiMgr = EmojisElementManager.Instance;

        foreach (var elInfo in elementInfoList)
        {
            // Hyperlink records spawn nothing and exist only as click boxes.
            var type = elInfo.Type;

            // multimedia element
            if (type == ElementType.Prefab)
            {
                var info = elInfo as PrefabInfo;

                var go = prefabMgr.GetInstance(info.TemplateIndex);

                if (go == null)
                {
                    Debug.LogWarningFormat("Get rich element template failure! => index:{0}", info.TemplateIndex);
                    continue;
                }

                // Parenting with worldPositionStays false keeps the object's local values, so
                // SetParams can place it from the record's local render points.
                go.transform.SetParent(transform, false);

                var element = go.GetComponent<RichTextElement>().SetParams(this, info);

                prefabElementList.Add(element);
            }
            // emoji element
            else if (type == ElementType.Emoji)
            {
                var info = elInfo as EmojiInfo;

                var go = emojiMgr.GetInstance();

                go.transform.SetParent(transform, false);
                go.name = info.CharUTF32Code;

                RichTextEmoji element = go.GetComponent<RichTextEmoji>();

                // SetFontSize makes the image a square of the font size. Assigning Info then sets
                // the sprite and moves the image to the record's centre.
                element.SetFontSize(this.fontSize).Info = info;
                emojiElementList.Add(element);
            }
        }
    }

    /// <summary>
    /// 清除多媒体元素列表
    /// </summary>
    protected void ClearElementList()
    {
        // Prefab objects go back to the pool for the template ID on their record, so the manager
        // must be set whenever any were spawned.
        var richElementMgr = _richTextElementManager;

        foreach (var element in prefabElementList)
        {
            richElementMgr.PutInstance(element.Info.TemplateIndex, element.gameObject);
        }

        prefabElementList.Clear();

        var emojiMgr = EmojisElementManager.Instance;
        foreach (var element in emojiElementList)
        {
            emojiMgr.PutInstance(element.gameObject);
        }
        emojiElementList.Clear();
    }

    #endregion

    /// <summary>
    /// A scratch quad shared by OnPopulateMesh and HandleRichElement. It is filled one vertex at a
    /// time, may be adjusted, and is then passed to AddUIVertexQuad.
    /// </summary>
    protected readonly UIVertex[] m_TempVerts = new UIVertex[4];

    public virtual void OnPointerDown(PointerEventData eventData)
    {

    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {

    }

    protected override void OnDestroy()
    {
        // Assigning null runs the text setter, which returns spawned objects and records to their
        // pools if there was any text.
        text = null;
        base.OnDestroy();
    }
}
