/*
 * Checks whether the current Player may use a head photo or a head decoration, reading each item's
 * requirements from its config table by ID. The Verify methods OR failure flags into a Result, so
 * several reasons can be reported at once. The Quick methods return true exactly when the matching
 * Verify method would return Succ.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class HeadPhotoVerifier
{
    /// <summary>
    /// The values are distinct bits so they can be combined; for example, a VIP shortfall plus a
    /// missing hero gives 3.
    /// </summary>
    public enum Result
    {
        Succ = 0,
        VipLevelFail = 1,
        HeroNotHave = 2,
        NotPurchased = 4
    }

    public static Result VerifyHead(ushort headID)
    {
        Player instance = Player.Instance;
        HeadPhoto config = Core.BaseConfig<HeadPhoto, HeadPhotoFactory>.GetConfig(headID);
        Result succ = Result.Succ;
        // A NeedVipLevel of 0 means no VIP requirement; otherwise the player's VIPLevel must be at
        // least that value.
        if ((config.NeedVipLevel != 0) && (config.NeedVipLevel > instance.VIPLevel))
        {
            succ |= Result.VipLevelFail;
        }
        if ((config.HeroSid != 0) && (instance.HeroMgr.GetHero(config.HeroSid) == null))
        {
            succ |= Result.HeroNotHave;
        }
        // Any non-zero GoldPrice sets this flag; the player's own state is not consulted for it.
        if (config.GoldPrice != 0)
        {
            succ |= Result.NotPurchased;
        }
        return succ;
    }

    public static bool QuickVerifyHead(ushort headID)
    {
        Player instance = Player.Instance;
        HeadPhoto config = Core.BaseConfig<HeadPhoto, HeadPhotoFactory>.GetConfig(headID);
        return (((((config.NeedVipLevel == 0) || (config.NeedVipLevel <= instance.VIPLevel)) && ((config.HeroSid == 0) || (instance.HeroMgr.GetHero(config.HeroSid) != null))) && (config.GoldPrice == 0)));
    }

    public static Result VerifyDecoration(ushort decorationID)
    {
        Player instance = Player.Instance;
        HeadDecoration config = Core.BaseConfig<HeadDecoration, HeadDecorationFactory>.GetConfig(decorationID);
        Result succ = Result.Succ;
        if ((config.NeedVipLevel != 0) && (config.NeedVipLevel > instance.VIPLevel))
        {
            succ |= Result.VipLevelFail;
        }
        if (config.GoldPrice != 0)
        {
            succ |= Result.NotPurchased;
        }
        return succ;
    }

    public static bool QuickVerifyDecorationn(ushort decorationID)
    {
        Player instance = Player.Instance;
        HeadDecoration config = Core.BaseConfig<HeadDecoration, HeadDecorationFactory>.GetConfig(decorationID);
        return ((((config.NeedVipLevel == 0) || (config.NeedVipLevel <= instance.VIPLevel)) && (config.GoldPrice == 0)));
    }
}
