using Newtonsoft.Json;

/// <summary>
/// A mission's settings: its targets in order, and the reward of each target.
/// </summary>
public class MissionData {
  public string id;
  public double[] targets;
  [JsonProperty(ItemConverterType = typeof(RewardItemDataConverter))]
  public RewardItemData[] rewards;
}
