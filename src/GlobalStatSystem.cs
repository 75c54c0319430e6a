/// <summary>
/// The bonuses that apply to the whole game, in percent, as saved.
/// </summary>
public class GlobalStatSystem : MonoSingleton<GlobalStatSystem> {
  GlobalStatSaveData Data {
    get { return SaveGameSystem.Instance.Data.GlobalStats; }
  }

  public double AllCreatureDamageIncrease {
    get { return Data.AllCreatureDamageIncrease; }
  }

  public double AllKrillDamageIncrease {
    get { return Data.AllKrillDamageIncrease; }
  }

  public double AllCrabDamageIncrease {
    get { return Data.AllCrabDamageIncrease; }
  }

  public double AllLobsterDamageIncrease {
    get { return Data.AllLobsterDamageIncrease; }
  }

  public double GoldDropped {
    get { return Data.GoldDropped; }
  }
}
