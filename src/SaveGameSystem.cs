using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Reads the save file at start and writes it on each save: one JSON file, save.json, under
/// Application.persistentDataPath.
/// </summary>
public class SaveGameSystem : MonoSingleton<SaveGameSystem> {
  public const string FileName = "save.json";

  static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
    ObjectCreationHandling = ObjectCreationHandling.Replace,
    Formatting = Formatting.Indented
  };

  /// <summary>
  /// What is saved; a new game until a save file is loaded.
  /// </summary>
  public SaveGameData Data { get; private set; } = new SaveGameData();

  /// <summary>
  /// Time.time at the last save or load.
  /// </summary>
  public float LastSaveLoadTime { get; private set; }

  /// <summary>
  /// The save file's path.
  /// </summary>
  public static string FilePath {
    get { return Path.Combine(Application.persistentDataPath, FileName); }
  }

  /// <summary>
  /// Reads the save file; without one the game starts new.
  /// </summary>
  public void Load() {
    Data = File.Exists(FilePath) ? JsonConvert.DeserializeObject<SaveGameData>(File.ReadAllText(FilePath), settings) : new SaveGameData();
    LastSaveLoadTime = Time.time;
  }

  /// <summary>
  /// Adds the seconds played since the last save or load to the play time, then writes the file.
  /// </summary>
  public void Save() {
    StatisticsManager.Instance.UpdateStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedPlayTime, Time.time - LastSaveLoadTime);
    LastSaveLoadTime = Time.time;
    Directory.CreateDirectory(Application.persistentDataPath);
    File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, settings));
  }
}
