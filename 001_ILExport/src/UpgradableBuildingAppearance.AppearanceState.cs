/*
 * Builds a building's appearance from a template as a child of this object, with its clicks routed
 * to HandleClick. It also unhooks and destroys that appearance and clears the caller's reference.
 */
using UnityEngine;

public partial class UpgradableBuildingAppearance
{
    /// <summary>
    /// 用模板创建当前外观；点击外观即点击建筑
    /// </summary>
    protected void Create(ref BuildingAppearanceState appearance, BuildingAppearanceState template)
    {
        appearance = Instantiate(template, transform, false);
        appearance.OnClick += HandleClick;
    }

    /// <summary>
    /// 销毁当前外观（没有则什么都不做）
    /// </summary>
    protected void Destroy(ref BuildingAppearanceState appearance)
    {
        if (appearance != null)
        {
            appearance.OnClick -= HandleClick;
            Destroy(appearance.gameObject);
            // Nulling the caller's field makes a second Destroy do nothing.
            appearance = null;
        }
    }
}
