/*
 * Shows one member of a rally and lets the row expand to reveal that member's troop breakdown.
 * Create loads the prefab and assigns the player, which fills the name, troop total, coordinates
 * and the three troop counts. It then parents the row under the given vertical layout group and
 * keeps that group for relayout. The down button tweens the row's height over half a second to the
 * top panel plus the lower panel, and the up button tweens it back to the top panel's height. Each
 * tween step moves the lower panel and re-lays out the group so that rows below follow.
 */
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 集结玩家项
/// </summary>
public class TowerMassItem : MonoBehaviour
{
    [SerializeField] Text nameTxt = null;
    [SerializeField] Text peopleCount = null;
    [SerializeField] Text coordinate = null;
    [SerializeField] Text cavalryCount = null;
    [SerializeField] Text infantryCount = null;
    [SerializeField] Text artilleryCount = null;

    [SerializeField] Button upButton = null;
    [SerializeField] Button downButton = null;

    [SerializeField] RectTransform upPanelRectTf = null;
    [SerializeField] GameObject downPanel = null;

    /// <summary>
    /// This is set by Create and used in both tween update callbacks to re-lay out sibling rows as
    /// this row's height changes.
    /// </summary>
    private VerticalLayoutGroup itemGroup;
    private TowerPlayer towerPlayer;
    public TowerPlayer TowerPlayer
    {
        set
        {
            towerPlayer = value;
            UpdateDisplay();
        }
        get { return towerPlayer; }
    }

    void Start()
    {
        // Rows start collapsed, so only the expand (down) button is visible.
        upButton.gameObject.SetActive(false);
        downButton.gameObject.SetActive(true);

        upButton.GetComponent<UIButton>().onClick.AddListener(UpButton_OnClick);
        downButton.GetComponent<UIButton>().onClick.AddListener(DownButton_OnClick);
    }

    void UpButton_OnClick()
    {
        upButton.gameObject.SetActive(false);
        downButton.gameObject.SetActive(true);

        // height is captured by the getter and setter lambdas. DOTween animates this local, and
        // OnUpdate applies it to the RectTransform.
        float height = (transform as RectTransform).rect.height;
        // Here the offset base is the top panel height. For example, with a top panel of 100 and a
        // current height of 250, at height 180 the lower panel sits at y = 100 - 180 = -80, and it
        // reaches 0 when the tween ends.
        float orginalH0 = upPanelRectTf.rect.height;
        Tween tween =
        DOTween.To(() =>
        {
            return height;
        }, (v) =>
        {
            height = v;
        }, (upPanelRectTf.rect.height), 0.5f).OnUpdate(() =>
        {
            (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

            downPanel.transform.localPosition = new Vector3(0, orginalH0 - height, 0);
            itemGroup.SetLayoutVertical();
        });
    }

    void DownButton_OnClick()
    {
        upButton.gameObject.SetActive(true);
        downButton.gameObject.SetActive(false);

        float height = (transform as RectTransform).rect.height;
        // Here the offset base is the starting height, so the lower panel starts at y 0 and moves
        // down by however much the row has grown. For example, growing from 100 toward 250, at 180
        // it is at -80.
        float orginalH0 = height;
        Tween tween =
        DOTween.To(() =>
         {
             return height;
         }, (v) =>
        {
            height = v;
        }, (upPanelRectTf.rect.height + (downPanel.transform as RectTransform).rect.height), 0.5f).SetTarget(transform).OnUpdate(() =>
        {
            (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

            downPanel.transform.localPosition = new Vector3(0, orginalH0 - height, 0);
            itemGroup.SetLayoutVertical();
        });
    }

    public void UpdateDisplay()
    {
        // The alliance short name and player name are joined with no separator.
        nameTxt.text = towerPlayer.AllianceShortName + towerPlayer.PlayerName;
        peopleCount.text = towerPlayer.GetAtkSoildierCount().ToString();
        coordinate.text = "X:" + towerPlayer.AttackerX + ",Y:" + towerPlayer.AttackerY;
        cavalryCount.text = towerPlayer.CavalryCount.ToString();
        infantryCount.text = towerPlayer.MusketCount.ToString();
        artilleryCount.text = towerPlayer.ArtilleryCount.ToString();
    }

    public static TowerMassItem Create(TowerPlayer player, VerticalLayoutGroup verticalLayoutGroup)
    {
        GameObject inst = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Tower/TowerMassItem.prefab");
        TowerMassItem newComp = inst.GetComponent<TowerMassItem>();
        // The player is assigned before parenting, so the texts are filled while the row is still
        // unparented.
        newComp.TowerPlayer = player;
        newComp.transform.SetParent(verticalLayoutGroup.transform, false);
        newComp.itemGroup = verticalLayoutGroup;
        return newComp;
    }
}
