/*
 * Shows one soldier's name, icon, description and stats. SetInitParams stores the Soldier from the
 * first argument and Start fills the view from it, so the parameters must be set before Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SoldierDetailedWindow : UIWindow
{
    [SerializeField]
    protected Image m_soldierIcon = null;

    [SerializeField]
    protected Text m_soldierName = null;

    [SerializeField]
    protected Text m_soldierDesc = null;


    [SerializeField]
    protected Text m_bloodTxt = null;

    [SerializeField]
    protected ProgressBar m_bloodBar = null;


    [SerializeField]
    protected Text m_defenseTxt = null;

    [SerializeField]
    protected ProgressBar m_defenseBar = null;


    [SerializeField]
    protected Text m_speedTxt = null;

    [SerializeField]
    protected ProgressBar m_speedBar = null;


    [SerializeField]
    protected Text m_capacityTxt = null;

    [SerializeField]
    protected ProgressBar m_capacityBar = null;


    [SerializeField]
    protected Text m_collectTxt = null;

    [SerializeField]
    protected ProgressBar m_collectBar = null;



    /// <summary>
    /// Set only through SetInitParams and read once in Start.
    /// </summary>
    protected Soldier soldier;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    void Start()
    {
        titleText.text = soldier.Name;
        m_soldierName.text = soldier.Name;
        m_soldierIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(soldier.icon);
        m_soldierDesc.text = soldier.Desc;

        m_bloodTxt.text = Language.Trans("##1172", soldier.Blood);
        // Every bar here is set full; only the text carries the stat value.
        m_bloodBar.Percent = 1;

        m_defenseTxt.text = Language.Trans("##1173", soldier.Defenses);
        m_defenseBar.Percent = 1;

        m_speedTxt.text = Language.Trans("##1174", soldier.Morale);
        m_speedBar.Percent = 1;

        m_capacityTxt.text = Language.Trans("##1175", soldier.Capacity);
        m_capacityBar.Percent = 1;

        // The collect line is always shown with a value of 0.
        m_collectTxt.text = Language.Trans("##1176", 0);
        m_collectBar.Percent = 1;
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // The first argument must be a Soldier; otherwise the as cast yields null and Start throws
        // on its first read of soldier.
        soldier = args[0] as Soldier;
    }
}
