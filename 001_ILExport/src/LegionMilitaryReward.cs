/*
 * A legion military reward entry whose name, icon, background and description key are readonly
 * config fields, while Id, CompleteTime and PlayerName are set by ReadByte from a byte stream. Des
 * fills the translated description with the player name and the translated reward name.
 * GetRemainingtime measures CompleteTime against the synced server UTC.
 */
using Core;


public class LegionMilitaryReward : BaseConfig<LegionMilitaryReward, LegionMilitaryRewardFactory>
{
    public int Id { set; get; }

    private readonly string t_name;
    public string Name
    {
        get { return Language.Trans("##" + t_name); }
    }

    private readonly string t_icon;
    public string Icon
    {
        get { return t_icon; }
    }

    private readonly string t_background;
    public string Background
    {
        get { return t_background; }
    }

    private readonly string t_des;
    public string Des
    {
        get
        {
            return Language.Trans("##" + t_des, PlayerName, Name);
        }
    }

    public int CompleteTime { set; get; }

    public string PlayerName { set; get; }

    public int GetRemainingtime()
    {
        int time = CompleteTime - ServerDateSync.Instance.ServerUTC;
        // A CompleteTime already in the past clamps to 0: being 100 seconds over gives 0, not
        // -100.
        time = time < 0 ? 0 : time;
        return time;
    }



    public LegionMilitaryReward ReadByte(ByteArray data)
    {
        // The read order sets the stream layout: int32 id, int32 completion time, then a UTF-8
        // player name.
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        PlayerName = data.ReadUTF8();
        return this;
    }

}

public class LegionMilitaryRewardFactory : ConfigFactory<LegionMilitaryRewardFactory>
{

}
