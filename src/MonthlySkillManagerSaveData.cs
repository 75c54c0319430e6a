using System;

/// <summary>
/// Use for MonthlySkillChosenPopup
/// </summary>
public class MonthlySkillChosenData {

  /// <summary>
  /// Button ID
  /// </summary>
  public string Id;

  /// <summary>
  /// List of 6-Bingo selected skill
  /// </summary>
  public int[] BingoSkillIdList;

  /// <summary>
  /// Final skill that will be receive
  /// </summary>
  public int FinalId;

}

/// <summary>
/// Local data, from cloudsave(MonthlyEvent.json), this will be update 100% instead of partially update.
/// </summary>
public class MonthlySkillManagerSaveData {

  /// <summary>
  /// For Monthly Event to check valid
  /// </summary>
  public string EventId;

  /// <summary>
  /// Current skill point
  /// </summary>
  public int Points;

  /// <summary>
  /// For RNG spin purpose
  /// Once per each epoch
  /// </summary>
  public Nullable<int> Seed;

  /// <summary>
  /// Auto activate skill, increment only when skill gets activated from bingo completion.
  /// Decrement by IncrementAndSave(), one-by-one, once per call.
  /// </summary>
  public int Activated;

  /// <summary>
  /// Bingo-n chest count, unopened yet
  /// </summary>
  public int Chest;

  /// <summary>
  /// Bingo-n chest count, opened
  /// </summary>
  public int ChestOpened;

  /// <summary>
  /// To maintain epoch of each opened chest
  /// </summary>
  public Nullable<int> ChestSetIndex;

  /// <summary>
  /// Check over here MonthlySkillManager.DropSetVer
  /// </summary>
  public int DropSetVer;

  /// <summary>
  /// To Show UI only, keep track
  /// </summary>
  public int[] Memory;

  /// <summary>
  /// Memory from before the latest change; together with Memory, it lets the UI show what changed.
  /// </summary>
  public int[] PreviousMemory;

}
