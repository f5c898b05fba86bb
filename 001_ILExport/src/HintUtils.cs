/*
 * Routes the player to a building's window page from anywhere in the game. Each ToBuilding_ method
 * first checks the current scene. In the main scene it dispatches a "Hint_Start" command through
 * Core.CMDCenter right away. In any other scene it enqueues an equivalent ViewStates.HintState on
 * Player.Instance.ViewStates, so the request is stored rather than acted on. Both paths carry the
 * same arguments in the same order: the building type as an int (or the source-building hint
 * constant plus a location number), then the page, then isFast. ToBuilding_Upgrade_ByBuildingType
 * sits on top and picks the right method and its Upgrade page from a BuildingType.
 */
using UnityEngine;

public class HintUtils
{
    /// <summary>
    /// Opens the given page of the ShiZhengTing building. The enum is cast to int because both the
    /// command and HintState identify buildings by number.
    /// </summary>
    public static void ToBuilding_CenterBase(CenterbaseWindow.PageIndex page, bool isFast = false)
    {
        // This scene check is shared by every method here: only the main scene dispatches
        // Hint_Start directly, and any other scene queues the request instead.
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.ShiZhengTing, page, isFast);
        }
        else
        {
            // Outside the main scene nothing is shown now; the state is appended to the player's
            // ViewStates queue behind any states enqueued earlier.
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.ShiZhengTing, page, isFast));
        }
    }

    /// <summary>
    /// Same two-path pattern as ToBuilding_CenterBase, for the YiYuan building and HospitalWindow
    /// pages.
    /// </summary>
    public static void ToBuilding_Hospital(HospitalWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.YiYuan, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.YiYuan, page, isFast));
        }
    }

    /// <summary>
    /// The infantry, cavalry and artillery methods differ only in BuildingType and page enum. The
    /// argument order must match between the command and the HintState branch.
    /// </summary>
    public static void ToBuilding_InfantryBattalion(InfantryBattalionWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.BuBingYing, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.BuBingYing, page, isFast));
        }
    }

    public static void ToBuilding_CavalryBattalion(CavalryBattalionWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.QiBingYing, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.QiBingYing, page, isFast));
        }
    }

    public static void ToBuilding_ArtilleryBattalion(ArtilleryBattalionWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.PaoBingYing, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.PaoBingYing, page, isFast));
        }
    }

    /// <summary>
    /// Arsenal is the only method with a Technology argument. It goes between page and isFast in
    /// both the command and the HintState, and is null unless a caller supplies one.
    /// </summary>
    public static void ToBuilding_Arsenal(ArsenalWindow.PageIndex page, Technology technology = null, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.BingGongChang, page, technology, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.BingGongChang, page, technology, isFast));
        }
    }

    public static void ToBuilding_Tower(TowerWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.LiaoWangTa, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.LiaoWangTa, page, isFast));
        }
    }

    /// <summary>
    /// WarStatues, Gambiling and Market take no page or isFast, so the command and HintState
    /// receive only the building type.
    /// </summary>
    public static void ToBuilding_WarStatues()
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.ZhanZhengDiaoXiang);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.ZhanZhengDiaoXiang));
        }
    }

    public static void ToBuilding_Staff(StaffWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.CanMouBu, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.CanMouBu, page, isFast));
        }
    }

    public static void ToBuilding_Warehouse(WarehouseWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.CangKu, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.CangKu, page, isFast));
        }
    }

    public static void ToBuilding_Gambiling()
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.DuChang);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.DuChang));
        }
    }

    public static void ToBuilding_Barracks(BarracksWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.JunYing, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.JunYing, page, isFast));
        }
    }

    public static void ToBuilding_Market()
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", (int)BuildingType.ShangDian);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState((int)BuildingType.ShangDian));
        }
    }

    /// <summary>
    /// Source buildings are addressed by HintEmlent.SOURCE_HINT rather than a BuildingType.
    /// FaMuChang, TieKuangChang and ZhuBiChang all route here, so locNumber is what distinguishes
    /// the building.
    /// </summary>
    public static void ToBuilding_SourceBuilding(byte locNumber, SourceBuildingWindow.PageIndex page, bool isFast = false)
    {
        if(UIManager.Instance.CurrentSceneName == SCENE_DEF.MainScene)
        {
            Core.CMDCenter.DispatchCmd("Hint_Start", HintEmlent.SOURCE_HINT, locNumber, page, isFast);
        }
        else
        {
            Player.Instance.ViewStates.Enqueue(new ViewStates.HintState(HintEmlent.SOURCE_HINT, locNumber, page, isFast));
        }
    }

    /// <summary>根据建筑类型跳转到对应的升级页面</summary>
    public static void ToBuilding_Upgrade_ByBuildingType(BuildingType buildingType, byte locNumber)
    {
        // Each case passes only the Upgrade page and leaves isFast false. locNumber is read only
        // by the three source-building cases, and a type with no case does nothing.
        switch(buildingType)
        {
        case BuildingType.ShiZhengTing:
            HintUtils.ToBuilding_CenterBase(CenterbaseWindow.PageIndex.Upgrade);
            break;
        case BuildingType.YiYuan:
            HintUtils.ToBuilding_Hospital(HospitalWindow.PageIndex.Upgrade);
            break;
        case BuildingType.BuBingYing:
            HintUtils.ToBuilding_InfantryBattalion(InfantryBattalionWindow.PageIndex.Upgrade);
            break;
        case BuildingType.QiBingYing:
            HintUtils.ToBuilding_CavalryBattalion(CavalryBattalionWindow.PageIndex.Upgrade);
            break;
        case BuildingType.PaoBingYing:
            HintUtils.ToBuilding_ArtilleryBattalion(ArtilleryBattalionWindow.PageIndex.Upgrade);
            break;
        case BuildingType.BingGongChang:
            HintUtils.ToBuilding_Arsenal(ArsenalWindow.PageIndex.Upgrade);
            break;
        case BuildingType.LiaoWangTa:
            HintUtils.ToBuilding_Tower(TowerWindow.PageIndex.Upgrade);
            break;
        case BuildingType.ZhanZhengDiaoXiang:
            HintUtils.ToBuilding_WarStatues();
            break;
        case BuildingType.CanMouBu:
            HintUtils.ToBuilding_Staff(StaffWindow.PageIndex.Upgrade);
            break;
        case BuildingType.CangKu:
            HintUtils.ToBuilding_Warehouse(WarehouseWindow.PageIndex.Upgrade);
            break;
        case BuildingType.JunYing:
            HintUtils.ToBuilding_Barracks(BarracksWindow.PageIndex.Upgrade);
            break;
        // These three types share SourceBuildingWindow and are told apart by locNumber.
        case BuildingType.FaMuChang:
        case BuildingType.TieKuangChang:
        case BuildingType.ZhuBiChang:
            HintUtils.ToBuilding_SourceBuilding(locNumber, SourceBuildingWindow.PageIndex.Upgrade);
            break;
        case BuildingType.DuChang:
            HintUtils.ToBuilding_Gambiling();
            break;
        case BuildingType.ShangDian:
            HintUtils.ToBuilding_Market();
            break;
        }
    }
}
