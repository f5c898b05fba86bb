namespace Core
{
    /// <summary>
    /// Dispatch order of a command's listeners: CMDCenter runs a lower value first. The game names
    /// the same step in several spellings, so those share one value. From first to last: the
    /// clock, the highest, the first (base data), high, third, the default middle step, the
    /// scene, the windows, low, lowest, and the tutorial, which reacts after everything else.
    /// Level_null is what GetPriority answers for a receiver that is not registered.
    /// </summary>
    public enum CmdPriority
    {
        Level_null = -1,

        CLOCK = 0,

        HIGHEST = 1,
        Highest = HIGHEST,

        FIRST = 2,
        Base = FIRST,

        HIGH = 3,
        High = HIGH,

        THIRD = 4,

        Level_5 = 5,
        MEDIUM = Level_5,
        medium = Level_5,
        MIDDLE = Level_5,
        NORMAL = Level_5,
        Normal = Level_5,
        General = Level_5,

        SceneAddCmd = 6,

        WINDOW = 7,
        Gui = WINDOW,

        LOW = 8,
        Low = LOW,

        Lowest = 9,

        TutorialSys = 10,
    }
}
