/*
 * Shows and switches the legion recruit state, where RecruitState 1 means on, and sends a change
 * request when the user flips the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegionRecruitSwitchButton : MonoBehaviour
{
    [SerializeField]
    private Toggle toggle = null;


    [SerializeField]
    private GameObject onObj = null;

    [SerializeField]
    private GameObject offObj = null;

    private void Start()
    {
        InitState();
    }

    public void InitState()
    {
        //移除已绑定的事件监听
        toggle.onValueChanged.RemoveAllListeners();

        toggle.isOn = Player.Instance.LegionMgr.Self.RecruitState == 1;
        onObj.SetActive(toggle.isOn);
        offObj.SetActive(!toggle.isOn);

        //设置事件监听
        toggle.onValueChanged.AddListener(UpdateBtnTxt);
    }

    private void UpdateBtnTxt(bool b)
    {
        if (onObj.activeSelf == b) return;

        onObj.SetActive(b);
        offObj.SetActive(!b);

        new RqtLegionChangeRecruitState().Exec();
    }
}
