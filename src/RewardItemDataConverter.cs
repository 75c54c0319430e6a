using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Reads a mission's reward: a Dynamic reward as a SelectableRewardItemData with its choices, any
/// other as a RewardItemData.
/// </summary>
public class RewardItemDataConverter : JsonConverter<RewardItemData> {
  public override bool CanWrite {
    get { return false; }
  }

  public override RewardItemData ReadJson(JsonReader reader, Type objectType, RewardItemData existingValue, bool hasExistingValue,
    JsonSerializer serializer) {
    JObject json = JObject.Load(reader);
    RewardItemData reward = (string)json["type"] == nameof(RewardItemData.RewardType.Dynamic) ? new SelectableRewardItemData() : new RewardItemData();
    serializer.Populate(json.CreateReader(), reward);
    return reward;
  }

  public override void WriteJson(JsonWriter writer, RewardItemData value, JsonSerializer serializer) {
    throw new NotSupportedException();
  }
}
