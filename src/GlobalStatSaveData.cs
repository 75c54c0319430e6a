/// <summary>
/// The saved global bonuses, in percent (25 is 25%).
/// </summary>
public class GlobalStatSaveData {
  public double AllCreatureDamageIncrease;
  public double AllKrillDamageIncrease;
  public double AllCrabDamageIncrease;
  public double AllLobsterDamageIncrease;
  public double GoldDropped;
}
