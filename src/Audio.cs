/// <summary>
/// The game's sound effects.
/// </summary>
public enum Audio {
  POPUP_SHOW,
  ARTIFACT_BOUGHT,
  CHEST_SHAKE,
  CHEST_BURST,
  CHEST_ITEM,
  RUNE_BREAK
}
