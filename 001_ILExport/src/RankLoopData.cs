/// <summary>
/// Pairs a rank entry with its ranking config for a loop list row.
/// </summary>
public class RankLoopData {
    public IRankData RankData { get; set; }
    public Ranking Ranking { get; set; }
    public RankLoopData(IRankData rankData, Ranking ranking) {
        this.RankData = rankData;
        this.Ranking = ranking;
    }
}
