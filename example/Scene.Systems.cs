/*
 * Creates the game's system objects: the crab slot, the monster, the object pools, coins, colors
 * and the UIManager. It then builds the effects that use them and registers each one through
 * AddEffect. Effects registered with a set-up get it run by Scene.Play before they play. All art
 * comes from Sprite, which grows one hidden collection with a blank definition for each new name,
 * so any name resolves. Set and Get reach private fields by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The effects that use the game's systems, with the systems' objects: the crab slot, the active
/// monster, the pools, the gold counter and the skill a bingo reveals.
/// </summary>
public static partial class Scene {
  /// <summary>
  /// Created on the first Sprite call and shared by every part of Scene.
  /// </summary>
  static tk2dSpriteCollectionData art;

  static void BuildSystems() {
    var crabs = new GameObject("SpecialCreatureSystem").AddComponent<SpecialCreatureSystem>();
    crabs.creatureSlots = new[] { new SpecialCreatureSystem.CreatureSlot {
      creatureType = SpecialCreatureSystem.CreatureType.EvmevanCrab, CreatureThumbnailSprite = Sprite("evmevan_crab_thumb") } };
    var monsters = new GameObject("MonsterSystem").AddComponent<MonsterSystem>();
    // The active monster is a child of the MonsterSystem, with its own sprite child.
    monsters.ActiveMonster = AddChild<Monster>(monsters, "Monster");
    AddChild<tk2dSprite>(monsters.ActiveMonster, "sprite").SetSprite(Sprite("monster"));
    var pools = new GameObject("ObjectPoolManager").AddComponent<ObjectPoolManager>();
    AddPool(pools, "JadeParticle", "jade");
    // On top of the tk2dSprite and ExplosionParticle that AddPool adds, the coin pool's template
    // also gets a CoinParticle.
    AddPool(pools, "CoinEffect", "coin_1").prefab.AddComponent<CoinParticle>();
    CoinManager coins = Engine.Build<CoinManager>("CoinManager");
    coins.goldCoinIcon.localPosition = new Vector3(-250, 600, 0);
    coins.goldText.text = "0";
    coins.gameObject.SetActive(true);
    var colors = new GameObject("ColorSettingManager").AddComponent<ColorSettingManager>();
    colors.uiNameColor = new Color(1, 0.8f, 0.2f);
    colors.uiStatHighlightColor = new Color(0.3f, 1, 0.3f);
    // BuildButterfly reads this UIManager through UIManager.Instance.
    new GameObject("UIManager").AddComponent<UIManager>();

    EvmevanCrabBuyEffect crab = AddEffect<EvmevanCrabBuyEffect>();
    crab.iconSprite.transform.SetParent(crab.iconContainer, false);
    NinjaCrabEffect ninja = AddEffect<NinjaCrabEffect>(effect => effect.gameObject.SetActive(true));
    // The built animator's object is destroyed. A new Animator on the effect's own object fires
    // KillMonster 0.5 s into "NinjaCrab".
    Object.Destroy(ninja.animator.gameObject);
    ninja.animator = ninja.gameObject.AddComponent<Animator>();
    ninja.animator.AddEvent("NinjaCrab", new AnimationEvent { functionName = "KillMonster", time = 0.5f });
    ParticleExplosionEffect jade = AddEffect<ParticleExplosionEffect>();
    jade.transform.localPosition = new Vector3(0, -200, 0);
    jade.particleDestination.localPosition = new Vector3(0, 800, 0);
    // Six jade particles, spread between the start angle of -60 and the end angle of 60.
    jade.particleAmount = 6;
    jade.startAngle = -60;
    jade.endAngle = 60;
    OfflineGoldEffect gold = AddEffect<OfflineGoldEffect>();
    // Ten coins for a total of 1000, spawned over 2 and tweened over 1.
    gold.coinCount = 10;
    gold.totalAmount = 1000;
    gold.spawnDuration = 2;
    gold.tweenDuration = 1;
    gold.randomCoinSprite = new[] { Sprite("coin_1"), Sprite("coin_2") };
    BuildChest();
    BuildBingoItem();
    // This set-up runs on each Play: position, sprite, multiply text for 5 and a 0.5 delay.
    BingoChestRewardItemEffect reward = AddEffect<BingoChestRewardItemEffect>(effect => {
      effect.SetParams(new Vector3(0, 100, 0), Sprite("bingo_chest_reward"), effect.GetMultiplyFormat(5));
      effect.SetDelay(0.5f);
    });
    reward.iconSprite.transform.SetParent(reward.iconContainer, false);
  }

  static void BuildChest() {
    // The chest's set-up activates it each time it is played.
    OpenChestEffect chest = AddEffect<OpenChestEffect>(effect => effect.gameObject.SetActive(true));
    chest.chestSprite.SetSprite(Sprite("chest"));
    chest.glowSprite.SetSprite(Sprite("chest_glow"));
    chest.chestFragmentsParticleSystem.playOnAwake = false;
    // The glow tween's own sprite object is destroyed and the tween is pointed at the chest glow,
    // so the glow is what fades.
    Object.Destroy(chest.glowLoopTween.sprite.gameObject);
    chest.glowLoopTween.sprite = chest.glowSprite;
    string[] names = { "Claw", "Shell", "Eye" };
    chest.parts = new ChestCustomCreaturePartUI[names.Length];
    chest.partPositions = new Transform[names.Length];
    for (int i = 0; i < names.Length; i++) {
      chest.parts[i] = Engine.Build<ChestCustomCreaturePartUI>("part" + (i + 1), chest.transform);
      chest.parts[i].gameObject.SetActive(false);
      chest.parts[i].itemSprite.SetSprite(Sprite("part_" + names[i].ToLower()));
      chest.parts[i].coverSprite.SetSprite(Sprite("part_cover"));
      chest.parts[i].nameText.text = names[i];
      chest.partPositions[i] = new GameObject("partPosition" + (i + 1)).transform;
      chest.partPositions[i].SetParent(chest.transform, false);
      // x = (i - 1) * 250 places Claw, Shell and Eye at -250, 0 and 250, all at y -150.
      chest.partPositions[i].localPosition = new Vector3((i - 1) * 250, -150, 0);
    }
  }

  static void BuildBingoItem() {
    // A level-3 gold memory skill with two stats, matching the two stat name and description texts
    // set below.
    var skill = new MonthlySkillManager.MonthlyMultiLevelSkill {
      Icon = Sprite("skill_crab_memory"), ColorType = MonthlySkillSettings.ColorType.Gold,
      SkillType = MonthlySkillSettings.SkillType.Memory, nameKey = "SKILL_NAME_CRAB_MEMORY", Level = 3,
      SkillStats = new List<Stat> { new Stat { type = Stat.StatType.AllCreatureDamage, amount = 10 },
        new Stat { type = Stat.StatType.GoldDropped, amount = 5 } } };
    NewBingoItemEffect bingo = AddEffect<NewBingoItemEffect>(effect =>
      effect.SetBingoItem(skill, new Vector3(200, -300, 0), new Vector3(-300, 400, 0), hasAddDesc: true));
    bingo.overlaySprite.SetSprite(Sprite("overlay"));
    ((ParticleSystem)Get(bingo, "burstEffect")).playOnAwake = false;
    foreach (string color in new[] { "purple", "green", "red", "gold", "blue", "legendary" }) {
      // Sets the six private fields purpleGlowData through legendaryGlowData.
      Set(bingo, color + "GlowData", Sprite("glow_" + color));
    }
    Set(bingo, "multiLevelStatNameTexts", new[] { AddChild<tk2dTextMesh>(bingo, "statName1"), AddChild<tk2dTextMesh>(bingo, "statName2") });
    Set(bingo, "multiLevelStatDescTexts", new[] { AddChild<tk2dTextMesh>(bingo, "statDesc1"), AddChild<tk2dTextMesh>(bingo, "statDesc2") });
    RotatingGlowEffect glow = (RotatingGlowEffect)Get(bingo, "rotatingGlow");
    glow.glowSprites.sprites = new tk2dBaseSprite[] { AddChild<tk2dSprite>(glow, "glow1"), AddChild<tk2dSprite>(glow, "glow2") };
    ((tk2dBaseSprite)Get(bingo, "sealedItem")).SetSprite(Sprite("seal"));
  }

  /// <summary>
  /// The pool's template shares the pool's name, sits inactive under it, and carries a sprite and
  /// an ExplosionParticle.
  /// </summary>
  static ObjectPool AddPool(ObjectPoolManager manager, string name, string sprite) {
    ObjectPool pool = AddChild<ObjectPool>(manager, name);
    pool.prefab = new GameObject(name);
    pool.prefab.SetActive(false);
    pool.prefab.transform.SetParent(pool.transform, false);
    pool.prefab.AddComponent<tk2dSprite>().SetSprite(Sprite(sprite));
    pool.prefab.AddComponent<ExplosionParticle>();
    return pool;
  }

  /// <summary>
  /// Blank art: the sprite of that name in the systems' collection, added on first use.
  /// </summary>
  static tk2dSpriteData Sprite(string name) {
    if (art == null) {
      var go = new GameObject("SystemsArt");
      // The collection's object is inactive, so Host.Print skips it.
      go.SetActive(false);
      art = go.AddComponent<tk2dSpriteCollectionData>();
    }
    int id = art.GetSpriteIdByName(name);
    // A negative id means the name is missing. The name is appended, and its index is the old
    // length: with 4 definitions, the new one gets 4.
    if (id < 0) {
      var definitions = new List<tk2dSpriteDefinition>(art.spriteDefinitions) { new tk2dSpriteDefinition { name = name } };
      art.spriteDefinitions = definitions.ToArray();
      id = definitions.Count - 1;
    }
    return new tk2dSpriteData { Collection = art, Index = id };
  }

  /// <summary>
  /// GetField returns null for a name it does not find, and then the call throws.
  /// </summary>
  static void Set(object target, string field, object value) {
    target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
  }

  static object Get(object target, string field) {
    return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
  }
}
