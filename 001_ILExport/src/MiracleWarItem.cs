/*
 * Displays one row of a miracle record in one of two modes, chosen by the Create overload. Battle
 * mode shows the attacker, the defender and a win icon, and keeps a callback and map data so the
 * row can be selected and its battle replay requested. Occupation mode shows legion and time text,
 * turns off the touch layer and is parented directly. Each setter refreshes the labels as soon as
 * it is assigned.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MiracleWarItem : MonoBehaviour {
    
    [SerializeField]
    protected Text AttackName = null;
    [SerializeField]
    protected Text DefenseName = null;

    //正反面
    [SerializeField]
    protected Image[] WinIcon = null;

    [SerializeField]
    public Image bg;

    [SerializeField]
    protected Image PlayBack = null;

    MapDataSpecial data;
    MapMiracleWarInfoData _marchWarInfo;

    
    public MapMiracleWarInfoData MarchWarInfo
    {
        set {
            _marchWarInfo = value;
            UpdateInfo();
        }
        get {
           return  _marchWarInfo;
        }
    }
    /// <summary>
    /// The win icon is picked by Result minus one: a Result of 1 turns on WinIcon[0] and a Result
    /// of 2 turns on WinIcon[1]. The other icon keeps whatever state the prefab gives it.
    /// </summary>
    private void UpdateInfo()
    {
        AttackName.text = _marchWarInfo.AttackName;
        DefenseName.text = _marchWarInfo.DefenseName;
        //Result
        WinIcon[_marchWarInfo.Result-1].gameObject.SetActive(true);
    }
    MapMiracleOccRecordData _miracleOccRecord;
    public MapMiracleOccRecordData MiracleOccRecord
    {
        set
        {
            _miracleOccRecord = value;
            UpdateOccInfo();
        }
        get
        {
            return _miracleOccRecord;
        }
    }
    private void UpdateOccInfo()
    {
        // Finds the TouchLayer object that sits beside bg and stops it from receiving raycasts, so
        // taps on an occupation row are not caught by that layer.
        this.bg.transform.parent.transform.Find("TouchLayer").GetComponent<Image>().raycastTarget = false;
        AttackName.text = Core.Language.Trans("##10592",_miracleOccRecord.LegionNickName,_miracleOccRecord.LegionName);
        DefenseName.text = Core.Language.Trans("##10630", _miracleOccRecord.OccTime);
        (this.DefenseName.transform as RectTransform).anchoredPosition = new Vector2(190, 5);
    }
    public bool IsAvtive
    {
        set
        {
            PlayBack.gameObject.SetActive(value);
        }
        get {
            return PlayBack.gameObject.activeSelf;
        }
    }

    CallBack<MiracleWarItem> auv;
    public CallBack<MiracleWarItem> Call
    {
        private set
        {
            auv = value;
        }
        get
        {
            return auv;
        }
    }
    /// <summary>
    /// Shows the PlayBack control on this row, then passes the row to the callback that was
    /// supplied at creation.
    /// </summary>
    public void TouchHandler()
    {
        IsAvtive = true;
        this.Call.Invoke(this);
    }
    public void OnClickPlayBack()
    {
        // Sends the replay request with the miracle's TargetId narrowed to byte and this row's war
        // record ID. The data field is set only by the battle-mode Create.
        new NetMapMiracleRequestBattleScene((byte)data.TargetId,MarchWarInfo.ID).Exec();
    }
    public static MiracleWarItem Create(MapMiracleWarInfoData info, CallBack<MiracleWarItem> call,MapDataSpecial data)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MiracleWarItem.prefab");
        MiracleWarItem warItem = obj.GetComponent<MiracleWarItem>();
        warItem.MarchWarInfo = info;
        warItem.Call = call;
        warItem.data = data;
        return warItem;
    }


    public static MiracleWarItem Create(Transform t, MapMiracleOccRecordData MiracleOccRecord)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MiracleWarItem.prefab");
        MiracleWarItem warItem = obj.GetComponent<MiracleWarItem>();
        warItem.MiracleOccRecord = MiracleOccRecord;
        warItem.transform.SetParent(t, false);
        return warItem;
    }
}
