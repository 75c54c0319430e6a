/// <summary>
/// A crystal the player owns; its kind matches a creature slot (amethyst, emerald, garnet).
/// </summary>
public class CrystalData {
  public enum Kind {
    Amethyst,
    Emerald,
    Garnet
  }

  public Kind kind;
}
