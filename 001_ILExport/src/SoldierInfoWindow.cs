/*
 * Shows a soldier's portrait, description and seven stats, each as localized text plus a bar
 * filled to the stat divided by a fixed constant. SetInitParams and ReShow both redraw from a
 * Soldier passed as the first argument, so a reopened window shows the new soldier. The
 * Native_KeyDown_Back command closes the window only when it is the topmost sibling.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SoldierInfoWindow : UIWindow
{
    #region 属性
    [SerializeField]
    UIText solder_name;

    [SerializeField]
    UIText solder_descrption;

    [SerializeField]
    UIImage solder_photo;

    [SerializeField]
    UIText blood_txt;

    [SerializeField]
    ProgressBar blood_progress;

    [SerializeField]
    UIText attack_txt;

    [SerializeField]
    ProgressBar attack_progress;

    [SerializeField]
    UIText defense_txt;

    [SerializeField]
    ProgressBar defense_progress;

    [SerializeField]
    UIText damage_txt;

    [SerializeField]
    ProgressBar damage_progress_max;

    [SerializeField]
    ProgressBar damage_progress_min;

    [SerializeField]
    UIText speed_txt;

    [SerializeField]
    ProgressBar speed_progress;

    [SerializeField]
    UIText capacity_txt;

    [SerializeField]
    ProgressBar capacity_progress;

    [SerializeField]
    UIText collect_txt;

    [SerializeField]
    ProgressBar collect_progress;

    #endregion

    protected override void Awake() {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    private void UpdateInfo(Soldier soldier)
    {
        solder_photo.sprite = ResourceManager.Instance.GetAsset<Sprite>(soldier.icon_photo);
        solder_name.text = soldier.Name;
        solder_descrption.text = soldier.Desc;

        blood_txt.text = Language.Trans("##8033", soldier.Blood);
        // Bar fill is the stat over a fixed divisor, e.g. Blood 75 gives 75 / 150 = 0.5.
        blood_progress.Percent = soldier.Blood / 150.0F;

        attack_txt.text = Language.Trans("##8034", soldier.Attack);
        attack_progress.Percent = soldier.Attack / 70.0F;

        defense_txt.text = Language.Trans("##8035", soldier.Defenses);
        defense_progress.Percent = soldier.Defenses / 70.0F;

        damage_txt.text = Language.Trans("##8036", soldier.Damage);
        // Damage is a range: its Max and Min go on two bars with the same divisor, e.g. 14 to 35
        // gives 0.2 and 0.5.
        damage_progress_max.Percent = soldier.Damage.Max / 70.0F;
        damage_progress_min.Percent = soldier.Damage.Min / 70.0F;

        speed_txt.text = Language.Trans("##8037", soldier.Morale);
        speed_progress.Percent = soldier.Morale / 120.0F;

        capacity_txt.text = Language.Trans("##8038", soldier.Capacity);
        capacity_progress.Percent = soldier.Capacity / 500.0F;

        collect_txt.text = Language.Trans("##8039", soldier.Gather);
        collect_progress.Percent = soldier.Gather / 100.0F;
    }

    public override void ReShow(params object[] args)
    {
        // Reopening an existing window refreshes it with the new soldier.
        UpdateInfo(args[0] as Soldier);
    }

    public override void SetInitParams(params object[] args)
    {
        UpdateInfo(args[0] as Soldier);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "Native_KeyDown_Back")
        {
            Transform t = this.transform.parent;
            Debug.Log("SiblingIndex" + this.transform.GetSiblingIndex());
            // Under one parent the last child draws on top, so only the front window reacts; e.g.
            // with 3 siblings only index 2 closes.
            if (this.transform.GetSiblingIndex() == t.childCount - 1)
                Close();
        }
    }

}
