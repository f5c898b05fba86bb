/*
 * One row in the quick-sign list, showing a miracle's icon, name and map coordinates. Setting Data
 * calls UpdateInfo, which looks up the miracle config for data.SID. It then searches the
 * special-position configs for the same Sid to get X and Y. Create sets Data during instantiation,
 * so X, Y and Pos are ready as soon as it returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapMiracleQuickSignItem : MonoBehaviour
{
    [SerializeField]
    protected Image miracleInfo = null;
    [SerializeField]
    protected Text pos = null;
    [SerializeField]
    protected Text m_name = null;
    [SerializeField]
    protected UIButton sign = null;
    [SerializeField]
    protected Text Cue = null;
    public Text Pos
    {
        get
        {
            return pos;
        }
    }
    int x;
    int y;
    byte sid;
    public int X
    {
        get { return x; }
    }

    public int Y
    {
        get { return y; }
    }
    /// <summary>
    /// Passed to IsRightSign as the sign-up amount.
    /// </summary>
    public const short signGold = 2000;
    public bool IsSign = false;
    MpaMiracleData data;
    public MpaMiracleData Data
    {
        set
        {
            data = value;
            UpdateInfo();
        }
        get
        {
            return data;
        }
    }
    void UpdateInfo()
    {
        var miracleData = BaseConfig<MapMiracle, MapMiracleFactory>.CreateEntity((ushort)data.SID);
        sid = (byte)miracleData.Sid;
        miracleInfo.sprite = ResourceManager.Instance.GetAsset<Sprite>(miracleData.icon);
        var posInfo = BaseConfig<MapSpecialPositionModel, MapSpecialPositionFactory>.GetConfigs();
        // Only the first matching position is used. With no match, x and y stay 0, and the
        // position and name texts keep their prefab values.
        foreach (var item in posInfo.Values)
        {
            if (item.Sid == miracleData.Sid)
            {
                x = item.X;
                y = item.Y;
                pos.text =Language.Trans("##10130", item.X, item.Y);
                m_name.text = miracleData.name;
                break;
            }
        }

    }
    public static MapMiracleQuickSignItem Create(MpaMiracleData data)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>(
            "UPrefabs/Window/Map/MapMiracleQuickSignItem.prefab", null, false);
        MapMiracleQuickSignItem miracleInfo = go.GetComponent<MapMiracleQuickSignItem>();
        miracleInfo.Data = data;
        return miracleInfo;
    }
    /// <summary>
    /// Closes all windows before asking the manager to sign up for the stored sid.
    /// </summary>
    private void OnClickSign()
    {
        UIManager.Instance.CloseAllWindows();
        MapMiracleManager.Instance.IsRightSign(signGold,sid);//快速报名接口调用

    }

}
