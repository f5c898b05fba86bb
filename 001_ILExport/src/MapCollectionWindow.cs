/*
 * Edits one saved map location: its name, shown in an input field, and its type, chosen in a
 * button group. SetInitParams copies the entry's coordinates and current values into the widgets.
 * SureOnClick sends the stored X and Y with the chosen type and name to
 * MapCollectManager.ChangeCollect. The window closes itself when the Map_CollectEvent command
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using HotIL;
public class MapCollectionWindow : UIWindow
{
    //位置，id为position_Txt给定
    [SerializeField]
    private UIText position_Txt = null;
    //名字输入上线，id为name_Input给定
    [SerializeField]
    private UIInputField name_Input = null;
    //分类状态图片父节点，id为type_Parent给定
    [SerializeField]
    private RectTransform type_Parent = null;
    [SerializeField]
    private Buttongroup buttonGroup = null;
    /// <summary>
    /// X and Y from the opening entry are kept so the change can be sent for the same location. The
    /// coordinates are never edited in this window.
    /// </summary>
    private ushort x;
    private ushort y;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        this.RegistCmd("Map_CollectEvent", false);
    }

    public override void SetInitParams(params object[] args)
    {
        // args[0] must be a MapCollectInfo. Any other value gives a null info, and the next line
        // then fails.
        MapCollectInfo info = args[0] as MapCollectInfo;
        this.x = info.X;
        this.y = info.Y;
        this.name_Input.text = info.Name;
        this.buttonGroup.SetSelectBtn(info.Type);
        this.position_Txt.text = Language.Trans("##3048", this.x, this.y);

    }

    public void SureOnClick()
    {
        // The selected button's Index is cast to byte and sent as the collection type.
        MapCollectManager.Instance.ChangeCollect(this.x, this.y,
            (byte)(this.buttonGroup.SelectButton.Index), this.name_Input.text);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Map_CollectEvent")
        {
            this.Close();
        }
    }
}
