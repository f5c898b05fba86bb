namespace Game.Tests
{
    /// <summary>
    /// The hotfix patch's part of this library: fixes for TechnologyTreePos.GetRelationKey and IsRelation.
    /// </summary>
    [HotIL.FixClass(typeof(TechnologyTreePos))]
    public static class TechnologyTreePosPatch
    {
        [HotIL.FixFunction]
        public static string GetRelationKey(TechnologyTreePos self, TechnologyTreePos target)
        {
            return "patched";
        }
    }

    /// <summary>
    /// A fix that names its host and hook field itself: TechnologyTreePos.IsRelation.
    /// </summary>
    public static class RelationPatch
    {
        [HotIL.FixFunction(typeof(TechnologyTreePos), "__fix_IsRelation__")]
        public static bool AnyRelation(TechnologyTreePos self, ushort treeSid)
        {
            return true;
        }
    }
}

namespace Hotfix
{
    /// <summary>
    /// The patch's version, newer than the client's core version.
    /// </summary>
    public static class Version
    {
        public static string Get()
        {
            return "0.0.12";
        }
    }
}
