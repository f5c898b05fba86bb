/*
 * Fills the occupation-hint window's text rows from one of two fixed lists of language keys. Which
 * list is used depends on IsStateBySMiracle for the id in args[0], which must be a boxed int.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapMiracleOccupyCueWindow : UIWindow
{
    [SerializeField]
    protected Text[] m_occupyCueInfo = null;
    /// <summary>
    /// Each list holds four keys, turned into keys like "##10669", so m_occupyCueInfo must not have
    /// more than four rows.
    /// </summary>
    private ushort[] bigMiracleText = { 10669,10670,10671,10672 };
    private ushort[] sMiracleText = { 10708,10709,10710,10711 };
    protected override void Start()
    {
        base.Start();
        backButton.onClick.AddListener(Close);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // A true result uses bigMiracleText and a false one uses sMiracleText.
        if (MapMiracleManager.Instance.IsStateBySMiracle((int)args[0]))
        {
            //小神迹
            InitOccupyInfoWindow();
        }
        else
        {
            InitSMiracleOccupyInfoWindow();
        }   
    }

    private void InitSMiracleOccupyInfoWindow()
    {
        for (int i = 0; i < m_occupyCueInfo.Length; i++)
        {
            m_occupyCueInfo[i].text = Language.Trans("##" + sMiracleText[i]);
        }
    }

    private void InitOccupyInfoWindow()
    {

        for (int i = 0; i < m_occupyCueInfo.Length; i++)
        {
            m_occupyCueInfo[i].text = Language.Trans("##" + bigMiracleText[i]);
        }
        
    }
}
