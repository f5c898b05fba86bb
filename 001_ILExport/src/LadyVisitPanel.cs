/*
 * Popup that shows a lady visit result: Show fills in the lady's icon and name, a random talk
 * line, and the buff's icon, name, description and duration, then activates the panel, and the
 * confirm button hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// 女公爵窗口 访问面板
/// </summary>
public class LadyVisitPanel : NetWorkCmdComponent
{
    [SerializeField]
    protected UIImage ladyIcon = null;
    [SerializeField]
    protected UIText ladyName = null;
    [SerializeField]
    protected UIText ladyMsg = null;
    [SerializeField]
    protected UIImage buffIcon = null;
    [SerializeField]
    protected UIText buffName = null;
    [SerializeField]
    protected UIText buffDesc = null;
    [SerializeField]
    protected UIText durationTime = null;

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="lady"></param>
    public void Show(Lady lady,BaseGain buff,int duration)
    {
        ladyIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(lady.icon);
        ladyName.text = lady.Name;
        // Each call picks a random entry from the LADY_BUFF_TALK config and translates it as a
        // "##" key, so the line can differ from one visit to the next.
        ladyMsg.text = Language.Trans("##"+CommonConfig.GetConfig(CommonCfgType.LADY_BUFF_TALK).GetRandomData());

        buffIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(buff.Icon);
        buffName.text = buff.Name;
        buffDesc.text = buff.Des;
        durationTime.text =Number2StringUtils.Number2Time(duration);


        gameObject.SetActive(true);
    }

    public void ConfirmButtonClick()
    {
        gameObject.SetActive(false);
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
    }
}
