using System.Collections.Generic;

/// <summary>
/// Everything the game saves, one field a part, written as one JSON file.
/// </summary>
public class SaveGameData {
  public PlayerSaveData Player = new PlayerSaveData();

  /// <summary>
  /// All-time statistics by type; a type not listed is zero.
  /// </summary>
  public Dictionary<StatisticsManager.AllTimeStatisticsType, double> Statistics = new Dictionary<StatisticsManager.AllTimeStatisticsType, double>();

  public GlobalStatSaveData GlobalStats = new GlobalStatSaveData();
  public TournamentManagerSaveData TournamentManager = new TournamentManagerSaveData();
  public MissionManagerSaveData MissionManager = new MissionManagerSaveData();

  /// <summary>
  /// The level of each queen (auto creature).
  /// </summary>
  public List<int> AutoCreatureLevels = new List<int>();

  /// <summary>
  /// One entry a creature slot (amethyst, emerald, garnet): for each evolution of the slot, whether
  /// it is collected.
  /// </summary>
  public List<bool[]> Evolutions = new List<bool[]> { new bool[0], new bool[0], new bool[0] };

  public AnalyticsManagerSaveData AnalyticsManager = new AnalyticsManagerSaveData();
  public BugManagerSaveData BugManager = new BugManagerSaveData();
  public CoopManagerSaveData CoopManager = new CoopManagerSaveData();
  public CustomCreatureManagerSaveData CustomCreatureManager = new CustomCreatureManagerSaveData();
  public DailyDungeonSaveData DailyDungeon = new DailyDungeonSaveData();
  public KingMountManagerSaveData KingMountManager = new KingMountManagerSaveData();
  public MonthlyLevelSystemSaveData MonthlyLevelSystem = new MonthlyLevelSystemSaveData();
  public MonthlySkillManagerSaveData MonthlySkillManager = new MonthlySkillManagerSaveData();
  public NoticeManagerSaveData NoticeManager = new NoticeManagerSaveData();
}
