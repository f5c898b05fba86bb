/*
 * Registers delegate signatures with an ILRuntime DelegateManager, so that delegates created by
 * code running in the interpreter can be handed to compiled code through an adapter the manager
 * builds for each signature. A single static Register method receives the manager and makes one
 * call per signature. The class holds no state and the method returns nothing.
 * RegisterMethodDelegate lists the parameter types of an Action. RegisterFunctionDelegate lists
 * the parameter types of a Func followed by its return type as the last type argument. Register
 * has to run on the manager before interpreted code passes out a delegate of any listed signature.
 */
using System;
using System.Reflection;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace HotIL.Generated
{
    /// <summary>
    /// Static holder for the one registration routine. It has no fields, so calling Register a
    /// second time repeats the same list of calls against whichever manager is passed.
    /// </summary>
    public static class DelegateRegister
    {

        /// <summary>
        /// Takes the manager of the domain whose interpreted code will create the delegates, and
        /// returns after the last call with no result. The body is straight-line with no branches,
        /// so each run registers the whole list, and a null manager stops the run at the first call
        /// with a NullReferenceException. To support a new signature, add one call of the matching
        /// kind: Action&lt;A, B&gt; becomes RegisterMethodDelegate&lt;A, B&gt;(), and Func&lt;A, B,
        /// R&gt; becomes RegisterFunctionDelegate&lt;A, B, R&gt;().
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.DelegateManager delegateMgr)
        {
            // Many element types in this list get three registrations: a Func of one item
            // returning Boolean, an Action of one item, and a Func of two items returning Int32.
            // For this type, a lambda item => item != null fits Func<StarLevelItem, bool>, item =>
            // Debug.Log(item) fits Action<StarLevelItem>, and (a, b) => 0 fits Func<StarLevelItem,
            // StarLevelItem, int>.
            delegateMgr.RegisterFunctionDelegate<StarLevelItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<StarLevelItem>();
            delegateMgr.RegisterFunctionDelegate<StarLevelItem, StarLevelItem, System.Int32>();
            // Only the Action form is registered for Byte at this point. The Byte predicate and
            // the two-Byte comparer shape are added further down, right after the Byte-keyed
            // PagePanel entry, so look in both places when checking Byte signatures.
            delegateMgr.RegisterMethodDelegate<System.Byte>();
            // Eight entries, from this one through the IMyUpEndDragHandler one, share the shape
            // Func<handler, BaseEventData, bool>, with one handler interface per entry. Pointer
            // down, pointer up, begin drag and end drag each appear in a plain form and an Up
            // form. A lambda (h, e) => true that takes an IMyPointerDownHandler and a
            // BaseEventData is the form this entry covers.
            delegateMgr.RegisterFunctionDelegate<IMyPointerDownHandler, UnityEngine.EventSystems.BaseEventData, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<IMyUpPointerDownHandler, UnityEngine.EventSystems.BaseEventData, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<IMyPointerUpHandler, UnityEngine.EventSystems.BaseEventData, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<IMyUpPointerUpHandler, UnityEngine.EventSystems.BaseEventData, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<IMyBeginDragHandler, UnityEngine.EventSystems.BaseEventData, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<IMyUpBeginDragHandler, UnityEngine.EventSystems.BaseEventData, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<IMyEndDragHandler, UnityEngine.EventSystems.BaseEventData, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<IMyUpEndDragHandler, UnityEngine.EventSystems.BaseEventData, System.Boolean>();
            // Action with two parameters, a PageEvent and then an Int32. Parameter order is part
            // of the constructed type, so Action<Int32, PageEvent> would be a different signature
            // needing its own entry.
            delegateMgr.RegisterMethodDelegate<PageEvent, System.Int32>();
            // RectTransform is a Unity component class. These three signatures therefore pass
            // references to the same scene objects the caller holds, not copies.
            delegateMgr.RegisterMethodDelegate<UnityEngine.RectTransform>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.RectTransform, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.RectTransform, UnityEngine.RectTransform, System.Int32>();
            // First of the entries whose Func returns System.Collections.DictionaryEntry, a struct
            // holding an object Key and an object Value. Here the inputs are a Byte and a
            // PagePanel. (k, v) => new DictionaryEntry(k, v), given 3 and a panel, returns an
            // entry whose Key is a boxed Byte 3 and whose Value is that panel reference. Each such
            // entry names the key type first and the value type second.
            delegateMgr.RegisterFunctionDelegate<System.Byte, PagePanel, System.Collections.DictionaryEntry>();
            // Completes the Byte trio begun by the Action<Byte> entry above: a Byte predicate and
            // a two-Byte comparer shape returning Int32. A comparer such as (a, b) => a - b works
            // without casts because Byte operands are promoted to Int32 before subtraction, so 5
            // against 9 gives -4.
            delegateMgr.RegisterFunctionDelegate<System.Byte, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<System.Byte, System.Byte, System.Int32>();
            // String trio. Strings are references, so the one-argument forms can be handed null. A
            // comparer such as (a, b) => string.CompareOrdinal(a, b) fits the Int32-returning
            // shape and gives a negative result for "a" against "b".
            delegateMgr.RegisterFunctionDelegate<System.String, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<System.String>();
            delegateMgr.RegisterFunctionDelegate<System.String, System.String, System.Int32>();
            // UInt16 trio. In the comparer shape, (a, b) => a - b is computed in Int32. So 0
            // against 65535 yields -65535, a result no UInt16 could hold but the Int32 return type
            // can.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<System.UInt16>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, System.UInt16, System.Int32>();
            // PayGift trio. Like the StarLevelItem group, each of these three lets one interpreted
            // lambda of that exact shape cross into compiled code.
            delegateMgr.RegisterFunctionDelegate<PayGift, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<PayGift>();
            delegateMgr.RegisterFunctionDelegate<PayGift, PayGift, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<ChapterBattleRank, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChapterBattleRank>();
            delegateMgr.RegisterFunctionDelegate<ChapterBattleRank, ChapterBattleRank, System.Int32>();
            // UInt16 key with a ChapterMapData value. The ChapterMapData trio follows after the
            // ChapterBattleData group, and a String-keyed ChapterMapData entry appears much later.
            // A different key type makes a different Func, so both keyed forms are listed.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, ChapterMapData, System.Collections.DictionaryEntry>();
            // ChapterBattleData gets its trio here, and its UInt16-keyed DictionaryEntry form
            // right after it.
            delegateMgr.RegisterFunctionDelegate<ChapterBattleData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChapterBattleData>();
            delegateMgr.RegisterFunctionDelegate<ChapterBattleData, ChapterBattleData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, ChapterBattleData, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<ChapterMapData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChapterMapData>();
            delegateMgr.RegisterFunctionDelegate<ChapterMapData, ChapterMapData, System.Int32>();
            // Key and value are both value types here, UInt16 and Int32, so the resulting
            // DictionaryEntry boxes each one. Keys 7 and 42 give Key as a boxed UInt16 7 and Value
            // as a boxed Int32 42. Reading Key back needs an unbox to ushort; unboxing it as int
            // throws InvalidCastException.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, System.Int32, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<LadySkill, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LadySkill>();
            delegateMgr.RegisterFunctionDelegate<LadySkill, LadySkill, System.Int32>();
            // UInt16 key with a Lady value. The Lady trio is registered further down near the
            // Toggle entries, and LadySkill, just above, is a separate type with its own trio.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, Lady, System.Collections.DictionaryEntry>();
            // The key is the nested enum RouteDataBase.RouteTypeEnum, so an entry built from it
            // carries a boxed enum value. Key.GetType() then reports that enum type rather than an
            // integer type.
            delegateMgr.RegisterFunctionDelegate<RouteDataBase.RouteTypeEnum, PlayerRouteManager, System.Collections.DictionaryEntry>();
            // Int32 key with a PlayerRouteDataBase value. It sits next to the enum-keyed
            // PlayerRouteManager entry but is a separate signature.
            delegateMgr.RegisterFunctionDelegate<System.Int32, PlayerRouteDataBase, System.Collections.DictionaryEntry>();
            // StatusPropertyType keyed to StatusProperty. A StatusPropertyType-to-Int32 entry and
            // the StatusProperty trio appear later, each as its own call.
            delegateMgr.RegisterFunctionDelegate<StatusPropertyType, StatusProperty, System.Collections.DictionaryEntry>();
            // TalentSkill and HeroSkill each get the full trio in two consecutive groups.
            delegateMgr.RegisterFunctionDelegate<TalentSkill, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TalentSkill>();
            delegateMgr.RegisterFunctionDelegate<TalentSkill, TalentSkill, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<HeroSkill, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<HeroSkill>();
            delegateMgr.RegisterFunctionDelegate<HeroSkill, HeroSkill, System.Int32>();
            // Byte key with a HeroEquip value. HeroEquip is also keyed by Int32 and given its own
            // trio further down, and each of these is a distinct signature.
            delegateMgr.RegisterFunctionDelegate<System.Byte, HeroEquip, System.Collections.DictionaryEntry>();
            // Hero trio. The UInt16-keyed Hero DictionaryEntry form is registered much later, near
            // the Technology group.
            delegateMgr.RegisterFunctionDelegate<Hero, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Hero>();
            delegateMgr.RegisterFunctionDelegate<Hero, Hero, System.Int32>();
            // UInt16 key with an IDBinding value. It is followed by an entry whose key and value
            // are both Int32.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, IDBinding, System.Collections.DictionaryEntry>();
            // Func<Int32, Int32, DictionaryEntry> and the later Func<Int32, Int32, Int32> take the
            // same two parameters and differ only in return type. The return type is part of a
            // Func's constructed type, so each needs its own entry, and a lambda (a, b) => a + b
            // fits only the Int32-returning one.
            delegateMgr.RegisterFunctionDelegate<System.Int32, System.Int32, System.Collections.DictionaryEntry>();
            // BaseMail trio. The later AwardMail, MailUnit and MailGrounp groups are separate
            // types with their own entries.
            delegateMgr.RegisterFunctionDelegate<BaseMail, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BaseMail>();
            delegateMgr.RegisterFunctionDelegate<BaseMail, BaseMail, System.Int32>();
            // Both LangTranslateCacher entries use nested types, written with the outer class
            // name. Both are keyed by String, so Sentence and Translated each need their own Func.
            delegateMgr.RegisterFunctionDelegate<System.String, LangTranslateCacher.Sentence, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.String, LangTranslateCacher.Translated, System.Collections.DictionaryEntry>();
            // Two-parameter Actions that start with a String: one takes a Byte array and the next
            // a Single. The array is passed by reference, so the callee sees the caller's array.
            // An empty array arrives with Length 0 rather than as null.
            delegateMgr.RegisterMethodDelegate<System.String, System.Byte[]>();
            delegateMgr.RegisterMethodDelegate<System.String, System.Single>();
            // String key with a Sprite value. The Sprite trio is registered a few entries below.
            delegateMgr.RegisterFunctionDelegate<System.String, UnityEngine.Sprite, System.Collections.DictionaryEntry>();
            // Core.UIImage trio. Core.UIImage is a different type from UnityEngine.UI.Image, which
            // has its own trio much later.
            delegateMgr.RegisterFunctionDelegate<Core.UIImage, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Core.UIImage>();
            delegateMgr.RegisterFunctionDelegate<Core.UIImage, Core.UIImage, System.Int32>();
            // Action<String, Object>. The second parameter is System.Object, so a value-type
            // argument arrives boxed: passing 5 gives an object holding an Int32 5.
            delegateMgr.RegisterMethodDelegate<System.String, System.Object>();
            // Value type here is the nested DelegateHandler.EventFunction. This call covers only
            // the Func that takes a String and an EventFunction and returns a DictionaryEntry.
            delegateMgr.RegisterFunctionDelegate<System.String, DelegateHandler.EventFunction, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.String, FrameModel, System.Collections.DictionaryEntry>();
            // Sprite trio, then an Action over UnityEngine.Font on its own, with no predicate or
            // comparer form for Font.
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Sprite, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Sprite>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Sprite, UnityEngine.Sprite, System.Int32>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Font>();
            // UIVertex, UICharInfo and UILineInfo are Unity structs, so their trios pass copies.
            // An Action<UIVertex> that changes a field of its parameter leaves the caller's vertex
            // unchanged.
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UIVertex, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.UIVertex>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UIVertex, UnityEngine.UIVertex, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UICharInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.UICharInfo>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UICharInfo, UnityEngine.UICharInfo, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UILineInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.UILineInfo>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UILineInfo, UnityEngine.UILineInfo, System.Int32>();
            // Int32 key with a System.WeakReference value. The entry holds the WeakReference
            // object itself, not the target it points to.
            delegateMgr.RegisterFunctionDelegate<System.Int32, System.WeakReference, System.Collections.DictionaryEntry>();
            // Int32 trio. A comparer (a, b) => a - b for int.MinValue and 1 wraps to int.MaxValue
            // in unchecked arithmetic, while a.CompareTo(b) returns a negative value for the same
            // pair.
            delegateMgr.RegisterFunctionDelegate<System.Int32, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, System.Int32, System.Int32>();
            // UInt16 keys with Achievement and Mission values, followed by a UInt16-to-Boolean
            // entry.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, Achievement, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, Mission, System.Collections.DictionaryEntry>();
            // UInt16 key with a Boolean value; both box, so 3 and true give a boxed UInt16 and a
            // boxed Boolean. The Int32-keyed Boolean entry further down is a different signature.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, System.Boolean, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<Mission, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Mission>();
            delegateMgr.RegisterFunctionDelegate<Mission, Mission, System.Int32>();
            // Int32 key with a String value. The Byte-keyed and SCENE_DEF-keyed String entries
            // later in the list are separate calls.
            delegateMgr.RegisterFunctionDelegate<System.Int32, System.String, System.Collections.DictionaryEntry>();
            // The BranchStage group: two UInt16-keyed target entries, an Int32-keyed
            // BranchStageModel entry, then trios for the desc and task targets. The Action over
            // BranchStageModel is registered much later.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, BranchStageIntegralTaskTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, BranchStageIntegralDescTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, BranchStageModel, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<BranchStageIntegralDescTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BranchStageIntegralDescTarget>();
            delegateMgr.RegisterFunctionDelegate<BranchStageIntegralDescTarget, BranchStageIntegralDescTarget, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<BranchStageIntegralTaskTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BranchStageIntegralTaskTarget>();
            delegateMgr.RegisterFunctionDelegate<BranchStageIntegralTaskTarget, BranchStageIntegralTaskTarget, System.Int32>();
            // ActivityRankAward, RankData and ContinuousLoginTarget each get the trio in three
            // consecutive groups.
            delegateMgr.RegisterFunctionDelegate<ActivityRankAward, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ActivityRankAward>();
            delegateMgr.RegisterFunctionDelegate<ActivityRankAward, ActivityRankAward, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<RankData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RankData>();
            delegateMgr.RegisterFunctionDelegate<RankData, RankData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<ContinuousLoginTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ContinuousLoginTarget>();
            delegateMgr.RegisterFunctionDelegate<ContinuousLoginTarget, ContinuousLoginTarget, System.Int32>();
            // DayRechargeTarget is registered only in its UInt16-keyed DictionaryEntry form.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, DayRechargeTarget, System.Collections.DictionaryEntry>();
            // ITaskTarget is an interface-typed trio. Func<ITaskTarget, bool> and
            // Func<EmpireTaskTarget, bool> are different constructed types, and both are listed.
            delegateMgr.RegisterFunctionDelegate<ITaskTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ITaskTarget>();
            delegateMgr.RegisterFunctionDelegate<ITaskTarget, ITaskTarget, System.Int32>();
            // EmpireTaskIntegralTarget appears twice as a value, keyed once by UInt16 and once by
            // Int32. A lambda taking a ushort key fits only the first.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, EmpireTaskTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, EmpireTaskIntegralTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, EmpireTaskIntegralTarget, System.Collections.DictionaryEntry>();
            // EmpireTaskTarget trio, after its UInt16-keyed form above.
            delegateMgr.RegisterFunctionDelegate<EmpireTaskTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<EmpireTaskTarget>();
            delegateMgr.RegisterFunctionDelegate<EmpireTaskTarget, EmpireTaskTarget, System.Int32>();
            // FightPowerUpTarget gets both the UInt16-keyed entry and the trio.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, FightPowerUpTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<FightPowerUpTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<FightPowerUpTarget>();
            delegateMgr.RegisterFunctionDelegate<FightPowerUpTarget, FightPowerUpTarget, System.Int32>();
            // RankAward and FirstRechargeTarget each get the trio.
            delegateMgr.RegisterFunctionDelegate<RankAward, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RankAward>();
            delegateMgr.RegisterFunctionDelegate<RankAward, RankAward, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<FirstRechargeTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<FirstRechargeTarget>();
            delegateMgr.RegisterFunctionDelegate<FirstRechargeTarget, FirstRechargeTarget, System.Int32>();
            // From here through TotalRechargeTarget, each target type gets a UInt16-keyed
            // DictionaryEntry form, the trio, or both. ManageGoldTarget and NoobGrowUpTarget have
            // only the keyed form, and RechargeDiscountGoods and TotalLoginTarget only the trio.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, LimitUpgradeTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<LimitUpgradeTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LimitUpgradeTarget>();
            delegateMgr.RegisterFunctionDelegate<LimitUpgradeTarget, LimitUpgradeTarget, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, ManageGoldTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, MonthCardTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<MonthCardTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MonthCardTarget>();
            delegateMgr.RegisterFunctionDelegate<MonthCardTarget, MonthCardTarget, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, NoobGrowUpTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<RechargeDiscountGoods, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RechargeDiscountGoods>();
            delegateMgr.RegisterFunctionDelegate<RechargeDiscountGoods, RechargeDiscountGoods, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, SevenDaysTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<SevenDaysTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<SevenDaysTarget>();
            delegateMgr.RegisterFunctionDelegate<SevenDaysTarget, SevenDaysTarget, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, SevenDaysIntegralTarget, System.Collections.DictionaryEntry>();
            // Boolean trio. Func<Boolean, Boolean> is a one-argument predicate over a Boolean. For
            // the comparer shape, bool.CompareTo orders false before true, so false against true
            // gives a negative value.
            delegateMgr.RegisterFunctionDelegate<System.Boolean, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<System.Boolean, System.Boolean, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<SevenDaysIntegralTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<SevenDaysIntegralTarget>();
            delegateMgr.RegisterFunctionDelegate<SevenDaysIntegralTarget, SevenDaysIntegralTarget, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<TotalLoginTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TotalLoginTarget>();
            delegateMgr.RegisterFunctionDelegate<TotalLoginTarget, TotalLoginTarget, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, TotalRechargeTarget, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<TotalRechargeTarget, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TotalRechargeTarget>();
            delegateMgr.RegisterFunctionDelegate<TotalRechargeTarget, TotalRechargeTarget, System.Int32>();
            // ActivityType gets a UInt16-keyed entry and the full trio.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, ActivityType, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<ActivityType, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ActivityType>();
            delegateMgr.RegisterFunctionDelegate<ActivityType, ActivityType, System.Int32>();
            // ChargeGoldModel trio.
            delegateMgr.RegisterFunctionDelegate<ChargeGoldModel, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChargeGoldModel>();
            delegateMgr.RegisterFunctionDelegate<ChargeGoldModel, ChargeGoldModel, System.Int32>();
            // GamblingPrizeType is the key and UInt16 is the value. The UInt16-keyed entries above
            // put UInt16 first, so this is a different signature from any of them.
            delegateMgr.RegisterFunctionDelegate<GamblingPrizeType, System.UInt16, System.Collections.DictionaryEntry>();
            // GamblingPrizeData and SubGoldGoods trios, then a Byte-to-String entry.
            delegateMgr.RegisterFunctionDelegate<GamblingPrizeData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<GamblingPrizeData>();
            delegateMgr.RegisterFunctionDelegate<GamblingPrizeData, GamblingPrizeData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<SubGoldGoods, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<SubGoldGoods>();
            delegateMgr.RegisterFunctionDelegate<SubGoldGoods, SubGoldGoods, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.Byte, System.String, System.Collections.DictionaryEntry>();
            // Soldier trio. Soldier also appears as a value keyed by UInt16 and by Byte, and as a
            // key in the SoldierSelectItem entry.
            delegateMgr.RegisterFunctionDelegate<Soldier, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Soldier>();
            delegateMgr.RegisterFunctionDelegate<Soldier, Soldier, System.Int32>();
            // Func of four Singles returning a Single: four float inputs in order and one float
            // result.
            delegateMgr.RegisterFunctionDelegate<System.Single, System.Single, System.Single, System.Single, System.Single>();
            // Its parameters and result, a MemberInfo and an Object returning Boolean, match
            // System.Reflection.MemberFilter. What is registered here is the Func form of that
            // shape.
            delegateMgr.RegisterFunctionDelegate<System.Reflection.MemberInfo, System.Object, System.Boolean>();
            // Object and ResolveEventArgs returning Module, the parameter list of
            // ModuleResolveEventHandler, registered here as a Func.
            delegateMgr.RegisterFunctionDelegate<System.Object, System.ResolveEventArgs, System.Reflection.Module>();
            // String key with an Int32 value, a separate signature from the Action<String, Int32>
            // registered much later.
            delegateMgr.RegisterFunctionDelegate<System.String, System.Int32, System.Collections.DictionaryEntry>();
            // Type and Object returning Boolean, the shape of System.Reflection.TypeFilter,
            // registered as a Func.
            delegateMgr.RegisterFunctionDelegate<System.Type, System.Object, System.Boolean>();
            // Trios over DOTween's Tween and ABSSequentiable types, so interpreted lambdas over
            // tween objects can be passed to compiled code.
            delegateMgr.RegisterFunctionDelegate<DG.Tweening.Tween, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<DG.Tweening.Tween>();
            delegateMgr.RegisterFunctionDelegate<DG.Tweening.Tween, DG.Tweening.Tween, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<DG.Tweening.Core.ABSSequentiable, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<DG.Tweening.Core.ABSSequentiable>();
            delegateMgr.RegisterFunctionDelegate<DG.Tweening.Core.ABSSequentiable, DG.Tweening.Core.ABSSequentiable, System.Int32>();
            // Action over UnityEngine.Camera only.
            delegateMgr.RegisterMethodDelegate<UnityEngine.Camera>();
            // ILoopIItem interface trio.
            delegateMgr.RegisterFunctionDelegate<ILoopIItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ILoopIItem>();
            delegateMgr.RegisterFunctionDelegate<ILoopIItem, ILoopIItem, System.Int32>();
            // Object trio. It accepts any reference, and value types only once boxed, yet
            // Func<Object, bool> is still a different constructed type from Func<String, bool>.
            delegateMgr.RegisterFunctionDelegate<System.Object, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<System.Object>();
            delegateMgr.RegisterFunctionDelegate<System.Object, System.Object, System.Int32>();
            // BaseGainShellItem gets only the Action form.
            delegateMgr.RegisterMethodDelegate<BaseGainShellItem>();
            // Action<GameObject, Int32>, then an Action over PointerEventData.
            delegateMgr.RegisterMethodDelegate<UnityEngine.GameObject, System.Int32>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.EventSystems.PointerEventData>();
            // The Action over Prop is registered here. The Prop predicate and comparer come much
            // later, next to the PropListData entry.
            delegateMgr.RegisterMethodDelegate<Prop>();
            // PropQuickItem trio.
            delegateMgr.RegisterFunctionDelegate<PropQuickItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<PropQuickItem>();
            delegateMgr.RegisterFunctionDelegate<PropQuickItem, PropQuickItem, System.Int32>();
            // Three-parameter Action: a ProgressBar, a ProgressEvent, then a Single, in that
            // order.
            delegateMgr.RegisterMethodDelegate<ProgressBar, ProgressEvent, System.Single>();
            // UInt16 keys with BattleMapItem and ChapterBattleLine values.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, BattleMapItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, ChapterBattleLine, System.Collections.DictionaryEntry>();
            // ChapterPointItem trio.
            delegateMgr.RegisterFunctionDelegate<ChapterPointItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChapterPointItem>();
            delegateMgr.RegisterFunctionDelegate<ChapterPointItem, ChapterPointItem, System.Int32>();
            // RichText.ElementInfo is nested in RichText, and RichTextElement and RichTextEmoji
            // are separate types. Each gets its own trio.
            delegateMgr.RegisterFunctionDelegate<RichText.ElementInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RichText.ElementInfo>();
            delegateMgr.RegisterFunctionDelegate<RichText.ElementInfo, RichText.ElementInfo, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<RichTextElement, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RichTextElement>();
            delegateMgr.RegisterFunctionDelegate<RichTextElement, RichTextElement, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<RichTextEmoji, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RichTextEmoji>();
            delegateMgr.RegisterFunctionDelegate<RichTextEmoji, RichTextEmoji, System.Int32>();
            // RichText.HyperlinkInfo gets only an Action.
            delegateMgr.RegisterMethodDelegate<RichText.HyperlinkInfo>();
            // GameObject trio, then Core.UIText, which is a different type from
            // UnityEngine.UI.Text.
            delegateMgr.RegisterFunctionDelegate<UnityEngine.GameObject, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.GameObject>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.GameObject, UnityEngine.GameObject, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<Core.UIText, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Core.UIText>();
            delegateMgr.RegisterFunctionDelegate<Core.UIText, Core.UIText, System.Int32>();
            // Vector3, Color32, Vector2 and Vector4 are Unity structs, each with a trio. A
            // comparer over Color32 receives two copies, each with four byte channels.
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Vector3, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Vector3>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Vector3, UnityEngine.Vector3, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Color32, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Color32>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Color32, UnityEngine.Color32, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Vector2, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Vector2>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Vector2, UnityEngine.Vector2, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Vector4, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Vector4>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Vector4, UnityEngine.Vector4, System.Int32>();
            // UInt16 key with a DialogueRoleData value.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, DialogueRoleData, System.Collections.DictionaryEntry>();
            // UnityEngine.Component trio. RectTransform, MonoBehaviour and the other component
            // types listed have their own entries as well.
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Component, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Component>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Component, UnityEngine.Component, System.Int32>();
            // MysteryPokerItem trio.
            delegateMgr.RegisterFunctionDelegate<MysteryPokerItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MysteryPokerItem>();
            delegateMgr.RegisterFunctionDelegate<MysteryPokerItem, MysteryPokerItem, System.Int32>();
            // Byte key with a UInt16 array value. Arrays are references, so the entry's Value
            // points to the same array, and later edits to it show through the entry.
            delegateMgr.RegisterFunctionDelegate<System.Byte, System.UInt16[], System.Collections.DictionaryEntry>();
            // RouletteItem trio, then OfficerItem, whose trio lists the Action first.
            delegateMgr.RegisterFunctionDelegate<RouletteItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RouletteItem>();
            delegateMgr.RegisterFunctionDelegate<RouletteItem, RouletteItem, System.Int32>();
            delegateMgr.RegisterMethodDelegate<OfficerItem>();
            delegateMgr.RegisterFunctionDelegate<OfficerItem, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<OfficerItem, OfficerItem, System.Int32>();
            // Action<Int32, String>, then the RadioButton trio.
            delegateMgr.RegisterMethodDelegate<System.Int32, System.String>();
            delegateMgr.RegisterMethodDelegate<RadioButton>();
            delegateMgr.RegisterFunctionDelegate<RadioButton, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<RadioButton, RadioButton, System.Int32>();
            // Core.UIButton, Material, Lady and Toggle trios in turn.
            delegateMgr.RegisterFunctionDelegate<Core.UIButton, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Core.UIButton>();
            delegateMgr.RegisterFunctionDelegate<Core.UIButton, Core.UIButton, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Material, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Material>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Material, UnityEngine.Material, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<Lady, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Lady>();
            delegateMgr.RegisterFunctionDelegate<Lady, Lady, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UI.Toggle, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.UI.Toggle>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UI.Toggle, UnityEngine.UI.Toggle, System.Int32>();
            // ActivityAwardIcon trio, then a UInt16-keyed EpicMissionItem entry.
            delegateMgr.RegisterFunctionDelegate<ActivityAwardIcon, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ActivityAwardIcon>();
            delegateMgr.RegisterFunctionDelegate<ActivityAwardIcon, ActivityAwardIcon, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, EpicMissionItem, System.Collections.DictionaryEntry>();
            // MapCellBase trio, then an entry keyed by the nested MapCellManager.MapCellType enum
            // with a GameObject value.
            delegateMgr.RegisterFunctionDelegate<MapCellBase, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapCellBase>();
            delegateMgr.RegisterFunctionDelegate<MapCellBase, MapCellBase, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapCellManager.MapCellType, UnityEngine.GameObject, System.Collections.DictionaryEntry>();
            // UInt16 key with a RankDataList value, then the IRankData interface trio.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, RankDataList, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<IRankData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<IRankData>();
            delegateMgr.RegisterFunctionDelegate<IRankData, IRankData, System.Int32>();
            // Four UInt16-keyed entries, with TimeLimitData, FixedAwardData, PayModel and Soldier
            // values.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, TimeLimitData, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, FixedAwardData, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, PayModel, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, Soldier, System.Collections.DictionaryEntry>();
            // HeroEquip trio, then mail types: MailUnit and MailGrounp.
            delegateMgr.RegisterFunctionDelegate<HeroEquip, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<HeroEquip>();
            delegateMgr.RegisterFunctionDelegate<HeroEquip, HeroEquip, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MailUnit, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MailUnit>();
            delegateMgr.RegisterFunctionDelegate<MailUnit, MailUnit, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MailGrounp, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MailGrounp>();
            delegateMgr.RegisterFunctionDelegate<MailGrounp, MailGrounp, System.Int32>();
            // LegionBuffData, DeBuffData and WorldBossRank trios.
            delegateMgr.RegisterFunctionDelegate<LegionBuffData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LegionBuffData>();
            delegateMgr.RegisterFunctionDelegate<LegionBuffData, LegionBuffData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<DeBuffData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<DeBuffData>();
            delegateMgr.RegisterFunctionDelegate<DeBuffData, DeBuffData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<WorldBossRank, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<WorldBossRank>();
            delegateMgr.RegisterFunctionDelegate<WorldBossRank, WorldBossRank, System.Int32>();
            // UInt16 keys with PropBuffType and BaseGain values.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, PropBuffType, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, BaseGain, System.Collections.DictionaryEntry>();
            // Entries keyed by nested BattleEnumManager enums. TroopEnum is the key in several
            // entries, each with a different value type, and each of them is its own call.
            delegateMgr.RegisterFunctionDelegate<BattleEnumManager.CampEnum, BattleArmyData, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<BattleEnumManager.TroopEnum, BattleTroopData, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<BattleEnumManager.TroopEnum, BattleDisplaySoldier, System.Collections.DictionaryEntry>();
            // BattleTroopPosition trio.
            delegateMgr.RegisterFunctionDelegate<BattleTroopPosition, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BattleTroopPosition>();
            delegateMgr.RegisterFunctionDelegate<BattleTroopPosition, BattleTroopPosition, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<BattleEnumManager.TroopEnum, System.Int32, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<BattleEnumManager.TroopEnum, BattleTroopEvent, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<BattleEnumManager.TroopEnum, System.Single, System.Collections.DictionaryEntry>();
            // AStarNode has two two-argument Funcs that differ only by return type, one Single and
            // one Int32, plus the predicate and the Action.
            delegateMgr.RegisterFunctionDelegate<AStarNode, AStarNode, System.Single>();
            delegateMgr.RegisterFunctionDelegate<AStarNode, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<AStarNode>();
            delegateMgr.RegisterFunctionDelegate<AStarNode, AStarNode, System.Int32>();
            // Entries keyed by an AStarNode instance, one with a Boolean value and one with
            // another AStarNode. The key is boxed only in the sense that it is stored as object;
            // no copy of the node is made.
            delegateMgr.RegisterFunctionDelegate<AStarNode, System.Boolean, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<AStarNode, AStarNode, System.Collections.DictionaryEntry>();
            // IHeapNode gets the trio plus a two-argument Func returning Boolean instead of Int32.
            delegateMgr.RegisterFunctionDelegate<IHeapNode, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<IHeapNode>();
            delegateMgr.RegisterFunctionDelegate<IHeapNode, IHeapNode, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<IHeapNode, IHeapNode, System.Boolean>();
            // ChapterItemData trio, then an Int32-keyed HeroEquip entry.
            delegateMgr.RegisterFunctionDelegate<ChapterItemData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChapterItemData>();
            delegateMgr.RegisterFunctionDelegate<ChapterItemData, ChapterItemData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, HeroEquip, System.Collections.DictionaryEntry>();
            // The Legion group: trios for applications, help info, messages, military rewards,
            // treatment, members, legions and goods, mixed with keyed entries for LegionTech,
            // LegionMilitaryReward and TentInfo.
            delegateMgr.RegisterFunctionDelegate<LegionApply, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LegionApply>();
            delegateMgr.RegisterFunctionDelegate<LegionApply, LegionApply, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, LegionTech, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<TimeHelpInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TimeHelpInfo>();
            delegateMgr.RegisterFunctionDelegate<TimeHelpInfo, TimeHelpInfo, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, LegionMilitaryReward, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<LegionMessage, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LegionMessage>();
            delegateMgr.RegisterFunctionDelegate<LegionMessage, LegionMessage, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<LegionMilitaryReward, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LegionMilitaryReward>();
            delegateMgr.RegisterFunctionDelegate<LegionMilitaryReward, LegionMilitaryReward, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<TreatmentInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TreatmentInfo>();
            delegateMgr.RegisterFunctionDelegate<TreatmentInfo, TreatmentInfo, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, TentInfo, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<LegionMember, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LegionMember>();
            delegateMgr.RegisterFunctionDelegate<LegionMember, LegionMember, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<Legion, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Legion>();
            delegateMgr.RegisterFunctionDelegate<Legion, Legion, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<LegionGoods, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LegionGoods>();
            delegateMgr.RegisterFunctionDelegate<LegionGoods, LegionGoods, System.Int32>();
            // Action over Core.ByteArray, then a String-keyed AwardData entry.
            delegateMgr.RegisterMethodDelegate<Core.ByteArray>();
            delegateMgr.RegisterFunctionDelegate<System.String, AwardData, System.Collections.DictionaryEntry>();
            // The map miracle data types each get a trio. MpaMiracleData is used as it stands.
            delegateMgr.RegisterFunctionDelegate<MpaMiracleData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MpaMiracleData>();
            delegateMgr.RegisterFunctionDelegate<MpaMiracleData, MpaMiracleData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleWarInfoData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapMiracleWarInfoData>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleWarInfoData, MapMiracleWarInfoData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleOccRecordData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapMiracleOccRecordData>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleOccRecordData, MapMiracleOccRecordData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleOtherRankData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapMiracleOtherRankData>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleOtherRankData, MapMiracleOtherRankData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleCheckBuffData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapMiracleCheckBuffData>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleCheckBuffData, MapMiracleCheckBuffData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapSetDeBuffListData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapSetDeBuffListData>();
            delegateMgr.RegisterFunctionDelegate<MapSetDeBuffListData, MapSetDeBuffListData, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleOccupyIntegralData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapMiracleOccupyIntegralData>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleOccupyIntegralData, MapMiracleOccupyIntegralData, System.Int32>();
            // Nested MapSpritePool.SpriteAtlasEnum key with a UnityEngine.U2D.SpriteAtlas value. A
            // String-keyed SpriteAtlas entry appears later as a separate signature.
            delegateMgr.RegisterFunctionDelegate<MapSpritePool.SpriteAtlasEnum, UnityEngine.U2D.SpriteAtlas, System.Collections.DictionaryEntry>();
            // Byte key with TimeMissionPage and UInt16 key with TimeMission, then the
            // IDataDisplayIcon and TimeMission trios.
            delegateMgr.RegisterFunctionDelegate<System.Byte, TimeMissionPage, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, TimeMission, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<IDataDisplayIcon, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<IDataDisplayIcon>();
            delegateMgr.RegisterFunctionDelegate<IDataDisplayIcon, IDataDisplayIcon, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<TimeMission, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TimeMission>();
            delegateMgr.RegisterFunctionDelegate<TimeMission, TimeMission, System.Int32>();
            // PlayerStatisticaType key with an Int32 value, then UInt16-keyed RankDataPage and
            // DailyActive entries.
            delegateMgr.RegisterFunctionDelegate<PlayerStatisticaType, System.Int32, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, RankDataPage, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, DailyActive, System.Collections.DictionaryEntry>();
            // StatusPropertyType key with an Int32 value, then the StatusProperty trio.
            delegateMgr.RegisterFunctionDelegate<StatusPropertyType, System.Int32, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<StatusProperty, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<StatusProperty>();
            delegateMgr.RegisterFunctionDelegate<StatusProperty, StatusProperty, System.Int32>();
            // BuildingType key with Building, Int32 key with SourceBuilding, then the
            // BuildingBuildInfo trio.
            delegateMgr.RegisterFunctionDelegate<BuildingType, Building, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, SourceBuilding, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<BuildingBuildInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BuildingBuildInfo>();
            delegateMgr.RegisterFunctionDelegate<BuildingBuildInfo, BuildingBuildInfo, System.Int32>();
            // UInt16 key with Prop and Byte key with NormalizeTroops.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, Prop, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Byte, NormalizeTroops, System.Collections.DictionaryEntry>();
            // RecruitInfo, Goods and ChatMessage trios.
            delegateMgr.RegisterFunctionDelegate<RecruitInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RecruitInfo>();
            delegateMgr.RegisterFunctionDelegate<RecruitInfo, RecruitInfo, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<Goods, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Goods>();
            delegateMgr.RegisterFunctionDelegate<Goods, Goods, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<ChatMessage, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChatMessage>();
            delegateMgr.RegisterFunctionDelegate<ChatMessage, ChatMessage, System.Int32>();
            // Technology: a UInt16-keyed entry plus the trio, with TechnologyUpgradingInfo's trio
            // between them.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, Technology, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<TechnologyUpgradingInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TechnologyUpgradingInfo>();
            delegateMgr.RegisterFunctionDelegate<TechnologyUpgradingInfo, TechnologyUpgradingInfo, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<Technology, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Technology>();
            delegateMgr.RegisterFunctionDelegate<Technology, Technology, System.Int32>();
            // UInt16 key with Hero, then two Int32-keyed tower message entries followed by the
            // trios for TowerPlayer and both message types.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, Hero, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, TowerAttackMessage, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, TowerMassMessage, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<TowerPlayer, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TowerPlayer>();
            delegateMgr.RegisterFunctionDelegate<TowerPlayer, TowerPlayer, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<TowerAttackMessage, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TowerAttackMessage>();
            delegateMgr.RegisterFunctionDelegate<TowerAttackMessage, TowerAttackMessage, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<TowerMassMessage, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TowerMassMessage>();
            delegateMgr.RegisterFunctionDelegate<TowerMassMessage, TowerMassMessage, System.Int32>();
            // AwardMail trio.
            delegateMgr.RegisterFunctionDelegate<AwardMail, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<AwardMail>();
            delegateMgr.RegisterFunctionDelegate<AwardMail, AwardMail, System.Int32>();
            // The nested UserInfoResponse.ServerInfo gets a trio, and its outer UserInfoResponse
            // gets only an Action.
            delegateMgr.RegisterFunctionDelegate<UserInfoResponse.ServerInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UserInfoResponse.ServerInfo>();
            delegateMgr.RegisterFunctionDelegate<UserInfoResponse.ServerInfo, UserInfoResponse.ServerInfo, System.Int32>();
            delegateMgr.RegisterMethodDelegate<UserInfoResponse>();
            // String key with a SpriteAtlas value, then Actions over GameVersionResponse and
            // ResUpdateInfo.
            delegateMgr.RegisterFunctionDelegate<System.String, UnityEngine.U2D.SpriteAtlas, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterMethodDelegate<GameVersionResponse>();
            delegateMgr.RegisterMethodDelegate<ResUpdateInfo>();
            // The nested ResUpdateInfo.ResItem gets the trio.
            delegateMgr.RegisterFunctionDelegate<ResUpdateInfo.ResItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ResUpdateInfo.ResItem>();
            delegateMgr.RegisterFunctionDelegate<ResUpdateInfo.ResItem, ResUpdateInfo.ResItem, System.Int32>();
            // Two-parameter Actions headed by ResItemUpdater, one with a Byte array and one with a
            // Single. They parallel the String-headed pair registered earlier.
            delegateMgr.RegisterMethodDelegate<ResItemUpdater, System.Byte[]>();
            delegateMgr.RegisterMethodDelegate<ResItemUpdater, System.Single>();
            // Actions over (String, Int32), a single Single, and (String, String).
            delegateMgr.RegisterMethodDelegate<System.String, System.Int32>();
            delegateMgr.RegisterMethodDelegate<System.Single>();
            delegateMgr.RegisterMethodDelegate<System.String, System.String>();
            // Action over the nested RemindTip.State.
            delegateMgr.RegisterMethodDelegate<RemindTip.State>();
            // WINDOW_DEF and GuideTrigger trios.
            delegateMgr.RegisterFunctionDelegate<WINDOW_DEF, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<WINDOW_DEF>();
            delegateMgr.RegisterFunctionDelegate<WINDOW_DEF, WINDOW_DEF, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<GuideTrigger, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<GuideTrigger>();
            delegateMgr.RegisterFunctionDelegate<GuideTrigger, GuideTrigger, System.Int32>();
            // MapDataBase and MapRoutePrefabScript trios.
            delegateMgr.RegisterFunctionDelegate<MapDataBase, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapDataBase>();
            delegateMgr.RegisterFunctionDelegate<MapDataBase, MapDataBase, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapRoutePrefabScript, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapRoutePrefabScript>();
            delegateMgr.RegisterFunctionDelegate<MapRoutePrefabScript, MapRoutePrefabScript, System.Int32>();
            // Nested MapCellMenuPanel.MapMenuVolume key with a MapCellMenuPanel value, then the
            // MapCellMenuBtn trio.
            delegateMgr.RegisterFunctionDelegate<MapCellMenuPanel.MapMenuVolume, MapCellMenuPanel, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<MapCellMenuBtn, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapCellMenuBtn>();
            delegateMgr.RegisterFunctionDelegate<MapCellMenuBtn, MapCellMenuBtn, System.Int32>();
            // Action over the nested LaunchPromptPop.Result, then the trio for LogButton.OpenKey.
            delegateMgr.RegisterMethodDelegate<LaunchPromptPop.Result>();
            delegateMgr.RegisterFunctionDelegate<LogButton.OpenKey, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LogButton.OpenKey>();
            delegateMgr.RegisterFunctionDelegate<LogButton.OpenKey, LogButton.OpenKey, System.Int32>();
            // Action over BranchStageModel, whose Int32-keyed entry appears near the start.
            delegateMgr.RegisterMethodDelegate<BranchStageModel>();
            // BranchStageTaskItem and BranchStageDesc trios, then UInt16-keyed ActivityTaskItem
            // and TotalLoginItem entries.
            delegateMgr.RegisterFunctionDelegate<BranchStageTaskItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BranchStageTaskItem>();
            delegateMgr.RegisterFunctionDelegate<BranchStageTaskItem, BranchStageTaskItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<BranchStageDesc, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BranchStageDesc>();
            delegateMgr.RegisterFunctionDelegate<BranchStageDesc, BranchStageDesc, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, ActivityTaskItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, TotalLoginItem, System.Collections.DictionaryEntry>();
            // Action over WorldBossModel, then the TentInfo trio.
            delegateMgr.RegisterMethodDelegate<WorldBossModel>();
            delegateMgr.RegisterFunctionDelegate<TentInfo, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TentInfo>();
            delegateMgr.RegisterFunctionDelegate<TentInfo, TentInfo, System.Int32>();
            // Predicate over an Object array. The array is passed by reference and may contain
            // boxed values.
            delegateMgr.RegisterFunctionDelegate<System.Object[], System.Boolean>();
            // UInt16 key with the nested HintExtendManger.HintCall as value.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, HintExtendManger.HintCall, System.Collections.DictionaryEntry>();
            // Action<MyAnimation, String>, then an Action whose second parameter is the nested
            // ViewStateTransition.ViewState.
            delegateMgr.RegisterMethodDelegate<MyAnimation, System.String>();
            delegateMgr.RegisterMethodDelegate<ViewStateTransition, ViewStateTransition.ViewState>();
            // String, Int32 and Char returning Char: the parameter list of
            // UnityEngine.UI.InputField.OnValidateInput, registered here as a Func.
            delegateMgr.RegisterFunctionDelegate<System.String, System.Int32, System.Char, System.Char>();
            // SliderNodeItem trio.
            delegateMgr.RegisterFunctionDelegate<SliderNodeItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<SliderNodeItem>();
            delegateMgr.RegisterFunctionDelegate<SliderNodeItem, SliderNodeItem, System.Int32>();
            // UInt16 key with MapSpecialCell, then Action<Byte, Vector2>, whose Vector2 argument
            // is copied.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, MapSpecialCell, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterMethodDelegate<System.Byte, UnityEngine.Vector2>();
            // String key with ChapterMapData, a separate signature from the UInt16-keyed one near
            // the start.
            delegateMgr.RegisterFunctionDelegate<System.String, ChapterMapData, System.Collections.DictionaryEntry>();
            // ChapterItem, PathLineItem and WoodenFrame trios.
            delegateMgr.RegisterFunctionDelegate<ChapterItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChapterItem>();
            delegateMgr.RegisterFunctionDelegate<ChapterItem, ChapterItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<PathLineItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<PathLineItem>();
            delegateMgr.RegisterFunctionDelegate<PathLineItem, PathLineItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<WoodenFrame, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<WoodenFrame>();
            delegateMgr.RegisterFunctionDelegate<WoodenFrame, WoodenFrame, System.Int32>();
            // UnityEvent trio. UnityEvent is a class, so these forms pass the event object itself.
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Events.UnityEvent, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.Events.UnityEvent>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.Events.UnityEvent, UnityEngine.Events.UnityEvent, System.Int32>();
            // Actions over SWS.SplineMove, with and without an Int32.
            delegateMgr.RegisterMethodDelegate<SWS.SplineMove, System.Int32>();
            delegateMgr.RegisterMethodDelegate<SWS.SplineMove>();
            // SoldierAnimation trio, then an Action over SourceBuildingBuildItem.
            delegateMgr.RegisterFunctionDelegate<SoldierAnimation, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<SoldierAnimation>();
            delegateMgr.RegisterFunctionDelegate<SoldierAnimation, SoldierAnimation, System.Int32>();
            delegateMgr.RegisterMethodDelegate<SourceBuildingBuildItem>();
            // Byte key with the nested HomeBuildingsLabelLayer.Item, then ViewType key with Int32.
            delegateMgr.RegisterFunctionDelegate<System.Byte, HomeBuildingsLabelLayer.Item, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<ViewType, System.Int32, System.Collections.DictionaryEntry>();
            // TimeLimitData trio, which joins its UInt16-keyed form registered earlier.
            delegateMgr.RegisterFunctionDelegate<TimeLimitData, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TimeLimitData>();
            delegateMgr.RegisterFunctionDelegate<TimeLimitData, TimeLimitData, System.Int32>();
            // Achievement UI entries, all keyed by UInt16 except AchievementTypeItem, which also
            // gets an Action.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, AchievementItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterMethodDelegate<AchievementTypeItem>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, AchievementTypeItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, AchievementShowView, System.Collections.DictionaryEntry>();
            // Activity item entries keyed by UInt16, Byte or Int32 depending on the type.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, ContinuousLoginAwardItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, EmpireTaskActivityTaskItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Byte, EmpireTaskActivityTaskTypePanel, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, EmpireIntegralPoint, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, EmpireAwardBox, System.Collections.DictionaryEntry>();
            // FightPowerUpAwardItem trio.
            delegateMgr.RegisterFunctionDelegate<FightPowerUpAwardItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<FightPowerUpAwardItem>();
            delegateMgr.RegisterFunctionDelegate<FightPowerUpAwardItem, FightPowerUpAwardItem, System.Int32>();
            // UInt16 key with NoobGrowUpActivityItem, then the SevenDayRadioBtn trio and two
            // UInt16-keyed seven-day entries.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, NoobGrowUpActivityItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<SevenDayRadioBtn, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<SevenDayRadioBtn>();
            delegateMgr.RegisterFunctionDelegate<SevenDayRadioBtn, SevenDayRadioBtn, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, SevenDaysBox, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, SevenDaysActivityTaskItem, System.Collections.DictionaryEntry>();
            // Zero-argument Func returning a CommonActivityPanel: the only parameter is the return
            // type, so () => panel fits it.
            delegateMgr.RegisterFunctionDelegate<CommonActivityPanel>();
            // Byte keys with CommonActivityPanel and ActivityIcon values.
            delegateMgr.RegisterFunctionDelegate<System.Byte, CommonActivityPanel, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Byte, ActivityIcon, System.Collections.DictionaryEntry>();
            // PayGiftItem, PayGiftPage and PayItem trios.
            delegateMgr.RegisterFunctionDelegate<PayGiftItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<PayGiftItem>();
            delegateMgr.RegisterFunctionDelegate<PayGiftItem, PayGiftItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<PayGiftPage, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<PayGiftPage>();
            delegateMgr.RegisterFunctionDelegate<PayGiftPage, PayGiftPage, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<PayItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<PayItem>();
            delegateMgr.RegisterFunctionDelegate<PayItem, PayItem, System.Int32>();
            // ChoosePoint, TimeLimitItem and TimeLimitShowItem trios.
            delegateMgr.RegisterFunctionDelegate<ChoosePoint, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ChoosePoint>();
            delegateMgr.RegisterFunctionDelegate<ChoosePoint, ChoosePoint, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<TimeLimitItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TimeLimitItem>();
            delegateMgr.RegisterFunctionDelegate<TimeLimitItem, TimeLimitItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<TimeLimitShowItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TimeLimitShowItem>();
            delegateMgr.RegisterFunctionDelegate<TimeLimitShowItem, TimeLimitShowItem, System.Int32>();
            // String key with MapCollectInfo, then the MapMenuButton trio.
            delegateMgr.RegisterFunctionDelegate<System.String, MapCollectInfo, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<MapMenuButton, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapMenuButton>();
            delegateMgr.RegisterFunctionDelegate<MapMenuButton, MapMenuButton, System.Int32>();
            // Nested MapEnumManager.MapCellStateEnum key with MapMenuLocation, then Int32 key with
            // MapMeshModel.
            delegateMgr.RegisterFunctionDelegate<MapEnumManager.MapCellStateEnum, MapMenuLocation, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, MapMeshModel, System.Collections.DictionaryEntry>();
            // Int16 key with a String value. Int16 is a different key type from the UInt16 used
            // elsewhere, so it needs its own entry.
            delegateMgr.RegisterFunctionDelegate<System.Int16, System.String, System.Collections.DictionaryEntry>();
            // Action over AliyunAccessToken, then the Core.RelativeTrans trio.
            delegateMgr.RegisterMethodDelegate<AliyunAccessToken>();
            delegateMgr.RegisterFunctionDelegate<Core.RelativeTrans, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Core.RelativeTrans>();
            delegateMgr.RegisterFunctionDelegate<Core.RelativeTrans, Core.RelativeTrans, System.Int32>();
            // Action over ConditionCell. Its predicate and comparer are registered further down,
            // after NormalizeTroopsItem.
            delegateMgr.RegisterMethodDelegate<ConditionCell>();
            // UnityEngine.UI.Image trio.
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UI.Image, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.UI.Image>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UI.Image, UnityEngine.UI.Image, System.Int32>();
            // Action over HeroEquipItem; its predicate and comparer come later beside the mail
            // soldier items. An Action over PromptResult follows.
            delegateMgr.RegisterMethodDelegate<HeroEquipItem>();
            delegateMgr.RegisterMethodDelegate<PromptResult>();
            // TipsCoontrol trio, used as it stands.
            delegateMgr.RegisterFunctionDelegate<TipsCoontrol, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TipsCoontrol>();
            delegateMgr.RegisterFunctionDelegate<TipsCoontrol, TipsCoontrol, System.Int32>();
            // MapBorderItem: an Int32-keyed entry and the trio.
            delegateMgr.RegisterFunctionDelegate<System.Int32, MapBorderItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<MapBorderItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapBorderItem>();
            delegateMgr.RegisterFunctionDelegate<MapBorderItem, MapBorderItem, System.Int32>();
            // BattleScript trio, then entries keyed by TroopEnum and CampEnum.
            delegateMgr.RegisterFunctionDelegate<BattleScript, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BattleScript>();
            delegateMgr.RegisterFunctionDelegate<BattleScript, BattleScript, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<BattleEnumManager.TroopEnum, BattleBaseFormation, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<BattleEnumManager.CampEnum, System.Int32, System.Collections.DictionaryEntry>();
            // String key with BattlePrefabPool, then the IBattlePrefabPool interface trio; the
            // concrete type and the interface are separate signatures.
            delegateMgr.RegisterFunctionDelegate<System.String, BattlePrefabPool, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<IBattlePrefabPool, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<IBattlePrefabPool>();
            delegateMgr.RegisterFunctionDelegate<IBattlePrefabPool, IBattlePrefabPool, System.Int32>();
            // String key with a GameObject value, distinct from the Int32-keyed GameObject entry
            // later.
            delegateMgr.RegisterFunctionDelegate<System.String, UnityEngine.GameObject, System.Collections.DictionaryEntry>();
            // ServerSelectItem, WorldBossRankItem, BaseGain, HeroHeadItem and SoldierHeadItem
            // trios.
            delegateMgr.RegisterFunctionDelegate<ServerSelectItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ServerSelectItem>();
            delegateMgr.RegisterFunctionDelegate<ServerSelectItem, ServerSelectItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<WorldBossRankItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<WorldBossRankItem>();
            delegateMgr.RegisterFunctionDelegate<WorldBossRankItem, WorldBossRankItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<BaseGain, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BaseGain>();
            delegateMgr.RegisterFunctionDelegate<BaseGain, BaseGain, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<HeroHeadItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<HeroHeadItem>();
            delegateMgr.RegisterFunctionDelegate<HeroHeadItem, HeroHeadItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<SoldierHeadItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<SoldierHeadItem>();
            delegateMgr.RegisterFunctionDelegate<SoldierHeadItem, SoldierHeadItem, System.Int32>();
            // Action<Byte, NormalizeTroopsItem>, followed by the NormalizeTroopsItem trio.
            delegateMgr.RegisterMethodDelegate<System.Byte, NormalizeTroopsItem>();
            delegateMgr.RegisterFunctionDelegate<NormalizeTroopsItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<NormalizeTroopsItem>();
            delegateMgr.RegisterFunctionDelegate<NormalizeTroopsItem, NormalizeTroopsItem, System.Int32>();
            // Completes the ConditionCell group begun by its Action above.
            delegateMgr.RegisterFunctionDelegate<ConditionCell, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<ConditionCell, ConditionCell, System.Int32>();
            // HelpItem and BedItem trios.
            delegateMgr.RegisterFunctionDelegate<HelpItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<HelpItem>();
            delegateMgr.RegisterFunctionDelegate<HelpItem, HelpItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<BedItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BedItem>();
            delegateMgr.RegisterFunctionDelegate<BedItem, BedItem, System.Int32>();
            // UnityEngine.UI.Text trio, separate from Core.UIText.
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UI.Text, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.UI.Text>();
            delegateMgr.RegisterFunctionDelegate<UnityEngine.UI.Text, UnityEngine.UI.Text, System.Int32>();
            // Action over TentItem only, then the TentSmallItem trio.
            delegateMgr.RegisterMethodDelegate<TentItem>();
            delegateMgr.RegisterFunctionDelegate<TentSmallItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<TentSmallItem>();
            delegateMgr.RegisterFunctionDelegate<TentSmallItem, TentSmallItem, System.Int32>();
            // BoxItem and Core.UISlider trios, then an Action over ChapterSession.
            delegateMgr.RegisterFunctionDelegate<BoxItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BoxItem>();
            delegateMgr.RegisterFunctionDelegate<BoxItem, BoxItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<Core.UISlider, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Core.UISlider>();
            delegateMgr.RegisterFunctionDelegate<Core.UISlider, Core.UISlider, System.Int32>();
            delegateMgr.RegisterMethodDelegate<ChapterSession>();
            // DescTextItem and ConditionPropItem trios.
            delegateMgr.RegisterFunctionDelegate<DescTextItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<DescTextItem>();
            delegateMgr.RegisterFunctionDelegate<DescTextItem, DescTextItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<ConditionPropItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<ConditionPropItem>();
            delegateMgr.RegisterFunctionDelegate<ConditionPropItem, ConditionPropItem, System.Int32>();
            // Legion flag emblem, color and frame items each get only an Action.
            delegateMgr.RegisterMethodDelegate<LegionFlagEmblemItem>();
            delegateMgr.RegisterMethodDelegate<LegionFlagColorItem>();
            delegateMgr.RegisterMethodDelegate<LegionFlagFrameItem>();
            // Action<DraggingStateHandler, Boolean>, then Action<Boolean, LanguageInfo>, which has
            // the Boolean first.
            delegateMgr.RegisterMethodDelegate<DraggingStateHandler, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<System.Boolean, LanguageInfo>();
            // LegionMemberItem and AbstractLegionTechNode trios.
            delegateMgr.RegisterFunctionDelegate<LegionMemberItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LegionMemberItem>();
            delegateMgr.RegisterFunctionDelegate<LegionMemberItem, LegionMemberItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<AbstractLegionTechNode, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<AbstractLegionTechNode>();
            delegateMgr.RegisterFunctionDelegate<AbstractLegionTechNode, AbstractLegionTechNode, System.Int32>();
            // Action<LegionWagesPayItem, Single>, then the PropItem and HeroPropertyItem trios.
            delegateMgr.RegisterMethodDelegate<LegionWagesPayItem, System.Single>();
            delegateMgr.RegisterFunctionDelegate<PropItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<PropItem>();
            delegateMgr.RegisterFunctionDelegate<PropItem, PropItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<HeroPropertyItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<HeroPropertyItem>();
            delegateMgr.RegisterFunctionDelegate<HeroPropertyItem, HeroPropertyItem, System.Int32>();
            // Keyed by a Soldier instance with a SoldierSelectItem value. Both are stored as
            // object references in the entry.
            delegateMgr.RegisterFunctionDelegate<Soldier, SoldierSelectItem, System.Collections.DictionaryEntry>();
            // Mail soldier item trios.
            delegateMgr.RegisterFunctionDelegate<MailSoldierItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MailSoldierItem>();
            delegateMgr.RegisterFunctionDelegate<MailSoldierItem, MailSoldierItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MailSupportSoldierItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MailSupportSoldierItem>();
            delegateMgr.RegisterFunctionDelegate<MailSupportSoldierItem, MailSupportSoldierItem, System.Int32>();
            // Completes the HeroEquipItem group begun by its Action above.
            delegateMgr.RegisterFunctionDelegate<HeroEquipItem, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<HeroEquipItem, HeroEquipItem, System.Int32>();
            // MailUnitItem and MapLegionTitleItem trios.
            delegateMgr.RegisterFunctionDelegate<MailUnitItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MailUnitItem>();
            delegateMgr.RegisterFunctionDelegate<MailUnitItem, MailUnitItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapLegionTitleItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapLegionTitleItem>();
            delegateMgr.RegisterFunctionDelegate<MapLegionTitleItem, MapLegionTitleItem, System.Int32>();
            // Action over MapMarchItem. Its predicate and comparer follow the MiracleWarItem
            // group.
            delegateMgr.RegisterMethodDelegate<MapMarchItem>();
            // MapMiracleQuickSignItem trio, then MiracleWarItem with its Action listed first.
            delegateMgr.RegisterFunctionDelegate<MapMiracleQuickSignItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapMiracleQuickSignItem>();
            delegateMgr.RegisterFunctionDelegate<MapMiracleQuickSignItem, MapMiracleQuickSignItem, System.Int32>();
            delegateMgr.RegisterMethodDelegate<MiracleWarItem>();
            delegateMgr.RegisterFunctionDelegate<MiracleWarItem, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<MiracleWarItem, MiracleWarItem, System.Int32>();
            // Completes the MapMarchItem group.
            delegateMgr.RegisterFunctionDelegate<MapMarchItem, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<MapMarchItem, MapMarchItem, System.Int32>();
            // LoadUrlModel trio.
            delegateMgr.RegisterFunctionDelegate<LoadUrlModel, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<LoadUrlModel>();
            delegateMgr.RegisterFunctionDelegate<LoadUrlModel, LoadUrlModel, System.Int32>();
            // SCENE_DEF key with a String value, then technology UI entries keyed by UInt16 and by
            // String.
            delegateMgr.RegisterFunctionDelegate<SCENE_DEF, System.String, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, TechnologyItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.UInt16, TechnologyLineItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.String, TechnologyLineItem, System.Collections.DictionaryEntry>();
            // Int32 key with a Boolean value, then Byte key with Soldier.
            delegateMgr.RegisterFunctionDelegate<System.Int32, System.Boolean, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<System.Byte, Soldier, System.Collections.DictionaryEntry>();
            // Action over NormalizeTroops, then an Int32-keyed GameObject entry.
            delegateMgr.RegisterMethodDelegate<NormalizeTroops>();
            delegateMgr.RegisterFunctionDelegate<System.Int32, UnityEngine.GameObject, System.Collections.DictionaryEntry>();
            // SkillItem trio, then Action<Int32, Int32>, which differs from the two Int32 Funcs
            // registered earlier.
            delegateMgr.RegisterFunctionDelegate<SkillItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<SkillItem>();
            delegateMgr.RegisterFunctionDelegate<SkillItem, SkillItem, System.Int32>();
            delegateMgr.RegisterMethodDelegate<System.Int32, System.Int32>();
            // Core.UIToggle trio, separate from UnityEngine.UI.Toggle.
            delegateMgr.RegisterFunctionDelegate<Core.UIToggle, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<Core.UIToggle>();
            delegateMgr.RegisterFunctionDelegate<Core.UIToggle, Core.UIToggle, System.Int32>();
            // Map UI trios: small map region, special position and wanted items.
            delegateMgr.RegisterFunctionDelegate<MapSmallMapRegionItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapSmallMapRegionItem>();
            delegateMgr.RegisterFunctionDelegate<MapSmallMapRegionItem, MapSmallMapRegionItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapSpecialPositionModel, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapSpecialPositionModel>();
            delegateMgr.RegisterFunctionDelegate<MapSpecialPositionModel, MapSpecialPositionModel, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<MapWantedItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MapWantedItem>();
            delegateMgr.RegisterFunctionDelegate<MapWantedItem, MapWantedItem, System.Int32>();
            // Action<ChapterMissionUIPackage, Boolean>, then the MissionItem trio.
            delegateMgr.RegisterMethodDelegate<ChapterMissionUIPackage, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<MissionItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<MissionItem>();
            delegateMgr.RegisterFunctionDelegate<MissionItem, MissionItem, System.Int32>();
            // UInt16 key with TimeMissionItem, then the BindingItem and BaseInfoBuildingItem
            // trios.
            delegateMgr.RegisterFunctionDelegate<System.UInt16, TimeMissionItem, System.Collections.DictionaryEntry>();
            delegateMgr.RegisterFunctionDelegate<BindingItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BindingItem>();
            delegateMgr.RegisterFunctionDelegate<BindingItem, BindingItem, System.Int32>();
            delegateMgr.RegisterFunctionDelegate<BaseInfoBuildingItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<BaseInfoBuildingItem>();
            delegateMgr.RegisterFunctionDelegate<BaseInfoBuildingItem, BaseInfoBuildingItem, System.Int32>();
            // Head photo, frame and decoration selectors and ModifyCountryItem each get only an
            // Action.
            delegateMgr.RegisterMethodDelegate<HeadPhotoSelectItem>();
            delegateMgr.RegisterMethodDelegate<HeadFrameSelectItem>();
            delegateMgr.RegisterMethodDelegate<HeadDecorationSelectItem>();
            delegateMgr.RegisterMethodDelegate<ModifyCountryItem>();
            // HeroPostItem trio.
            delegateMgr.RegisterFunctionDelegate<HeroPostItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<HeroPostItem>();
            delegateMgr.RegisterFunctionDelegate<HeroPostItem, HeroPostItem, System.Int32>();
            // Func<Boolean> with no parameters; () => true fits it.
            delegateMgr.RegisterFunctionDelegate<System.Boolean>();
            // Three-parameter Action: PropListData, IDataDisplayIcon, then Int32.
            delegateMgr.RegisterMethodDelegate<PropListData, IDataDisplayIcon, System.Int32>();
            // Completes the Prop group whose Action was registered much earlier.
            delegateMgr.RegisterFunctionDelegate<Prop, System.Boolean>();
            delegateMgr.RegisterFunctionDelegate<Prop, Prop, System.Int32>();
            // RankPopItem trio.
            delegateMgr.RegisterFunctionDelegate<RankPopItem, System.Boolean>();
            delegateMgr.RegisterMethodDelegate<RankPopItem>();
            delegateMgr.RegisterFunctionDelegate<RankPopItem, RankPopItem, System.Int32>();
            // Action over MonoBehaviour, then one pairing MonoBehaviour with PointerEventData.
            delegateMgr.RegisterMethodDelegate<UnityEngine.MonoBehaviour>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.MonoBehaviour, UnityEngine.EventSystems.PointerEventData>();
            // Action<CmdComponent, String, Object[]>. The array is passed by reference and may
            // hold boxed values. An Action over CmdComponent alone follows.
            delegateMgr.RegisterMethodDelegate<CmdComponent, System.String, System.Object[]>();
            delegateMgr.RegisterMethodDelegate<CmdComponent>();
            // Four MonoBehaviour-headed Actions, one each for Collision, Collision2D, Collider and
            // Collider2D. The second parameter types are unrelated classes, so each is its own
            // signature.
            delegateMgr.RegisterMethodDelegate<UnityEngine.MonoBehaviour, UnityEngine.Collision>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.MonoBehaviour, UnityEngine.Collision2D>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.MonoBehaviour, UnityEngine.Collider>();
            delegateMgr.RegisterMethodDelegate<UnityEngine.MonoBehaviour, UnityEngine.Collider2D>();
        }
    }
}
