/*
 * Lists the rose limit bonus for every building level, from 1 up to the max level of building
 * config 1. The values come from the ShiZhengTing building's RoseLimitAdd property, one row per
 * level, and the title comes from building config 17.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class LadyRoseWindow : UIWindow
{
    [SerializeField]
    protected GameObject itemMode = null;
    [SerializeField]
    protected UIScrollRect scrollView = null;
    protected override void Start()
    {
        base.Start();
        titleText.text = BaseConfig<Building, BuildingFactory>.GetConfig(17).Name;
        StatusProperty cfg = Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing).GetPropertyByType(StatusPropertyType.RoseLimitAdd);
        for (int curLevel = 1, maxLevel = BaseConfig<Building, BuildingFactory>.GetConfig(1).maxLevel; curLevel <= maxLevel; curLevel++)
        {
            // SetIndex is zero-based, so level 1 uses index 0 before cfg.Value is read for that
            // row.
            cfg.SetIndex((short)(curLevel - 1));
            GameObject go = GameObject.Instantiate(itemMode, scrollView.content, false);
            // Rows for even levels get a transparent background, which makes the rows alternate.
            if ((curLevel) % 2 == 0)
            {
                go.GetComponent<Image>().color = Color.clear;
            }
            go.transform.Find("Level").GetComponent<Text>().text = (curLevel).ToString();
            go.transform.Find("Limit").GetComponent<Text>().text = cfg.Value.ToString();
        }
    }
}
