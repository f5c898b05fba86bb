/// <summary>
/// Static integer constants read by other code; neither value is computed here.
/// </summary>
public class CityStateEnum{
	
	//攻占NPC城市等级init为100
	public const int ATTACK_NPC_LEVEL = 100;
	
	public const int LegionJoin_Count = 104;

}
