namespace Game.Tests
{
    /// <summary>
    /// The hotfix patch's part of this library: a fix for TechnologyTreePos.GetRelationKey.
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
