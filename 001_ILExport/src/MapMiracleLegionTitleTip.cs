/*
 * Shows the tip for a buff on the map: the owner's head, name and legion, with the buff's name and
 * description. SetInitParams takes two shapes of arguments. With exactly two, args[1] is the
 * BaseGain and only its icon is set. Otherwise args[0] is a boxed byte that picks Marshal,
 * LegionBuff or DeBuff data from args[1], and args[2] is the BaseGain. The name and description
 * then come from the BaseGain either way.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapMiracleLegionTitleTip : UIWindow
{
    [SerializeField]
    Text name = null;
    [SerializeField]
    Text LegionName = null;
    [SerializeField]
    PlayerHeadPhoto head = null;
    [SerializeField]
    Text bufName = null;
    [SerializeField]
    Text BufDesc = null;
    BaseGain baseGain = null;
    [SerializeField]
    Image buffIcon = null;
    /// <summary>
    /// Selector values for args[0]; any value besides 0 and 1 falls through to the DeBuff branch.
    /// </summary>
    public const byte Marshal = 0;
    public const byte LegionBuff = 1;
    public const byte DeBuff = 2;
    LegionBuffData legionBuffData;
    DeBuffData deBuffData;
    MapMiracleCheckBuffData mapMiracleCheckBuffData;
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        if (args.Length == 2)
        {
            baseGain = args[1] as BaseGain;
            buffIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(baseGain.Icon);
            buffIcon.SetNativeSize();
        }
        else
        {
            // Unboxing needs a boxed byte here; a boxed int throws InvalidCastException.
            var num = (byte)args[0];
            if (num == Marshal)
            {
                mapMiracleCheckBuffData= args[1] as MapMiracleCheckBuffData;
                baseGain = args[2] as BaseGain;
                head.SetData(mapMiracleCheckBuffData.MarshalHead, mapMiracleCheckBuffData.MarshalID);
                head.gameObject.SetActive(true);
                name.text = mapMiracleCheckBuffData.MarshalName;
                LegionName.text =Language.Trans("##10595", mapMiracleCheckBuffData.LegionNickName);
            }
            else if (num == LegionBuff)
            {
                legionBuffData =args[1] as LegionBuffData;
                baseGain = args[2] as BaseGain;
                head.SetData(legionBuffData.MHead, legionBuffData.MID);
                head.gameObject.SetActive(true);
                name.text = legionBuffData.MName;
                LegionName.text = Language.Trans("##10595", legionBuffData.LegionNick);
            }
            else
            {
                deBuffData = args[1] as DeBuffData;
                baseGain = args[2] as BaseGain;
                head.SetData(deBuffData.DeHead, deBuffData.DeID);
                head.gameObject.SetActive(true);
                name.text = deBuffData.DeName;
                LegionName.text = Language.Trans("##10595", deBuffData.DeLegionNickName);
            }
        }
       
        bufName.text = baseGain.Name;
        // If the property matches any entry in the MAP_DEBUFF list, it is shown as a debuff and
        // the method returns. Each non-matching entry before that writes the ordinary description,
        // which a later match overwrites. An empty list leaves BufDesc unchanged.
        var array = CommonConfig.GetConfig(CommonCfgType.MAP_DEBUFF).Datas;
        for (int i = 0; i < array.Length; i++)
        {
            if (baseGain.Property == array[i])
            {
                string debuffDesc= Language.Trans("##10630", baseGain.GetStatusProperty().GetDescription().Key)
                    + baseGain.GetStatusProperty().GetDeBuffDescription().Value;
                BufDesc.text = debuffDesc;
                bufName.text = Language.Trans("##10667", baseGain.Name);
                return;
            }
            else
            {
                BufDesc.text = Language.Trans("##10630", baseGain.GetStatusProperty().GetDescription().Key)
                    + baseGain.GetStatusProperty().GetDescription().Value;
            }
        }


    }
    public void TouchHandler()
    {
        Close();
    }
}
