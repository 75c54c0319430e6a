/*
 * Plays each visual effect on a bare scene and checks, on the simulated clock, when it shows, when
 * its trigger and completion handlers run and what state it leaves. The helpers build only what an
 * effect reads: sprite data in one shared collection, object pools whose spawned objects are
 * counted as the pool's active children, and the bingo effect's private fields set by reflection.
 * Most timings are checked just before and just after the expected moment, which pins each step to
 * a window of about 0.1 s.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SystemEffectTests : SceneTest {
  tk2dSpriteCollectionData art;

  /// <summary>
  /// The collection is made on the first call and then reused; each call appends a definition and
  /// points at it, so the first call gives index 0 and the second index 1.
  /// </summary>
  tk2dSpriteData Art(string name) {
    if (art == null) art = new GameObject("art").AddComponent<tk2dSpriteCollectionData>();
    art.spriteDefinitions = art.spriteDefinitions.Append(new tk2dSpriteDefinition { name = name }).ToArray();
    return new tk2dSpriteData { Collection = art, Index = art.spriteDefinitions.Length - 1 };
  }

  /// <summary>
  /// The pool sits under ObjectPoolManager.Instance's transform, with an inactive prefab holding a
  /// sprite and an explosion particle; tests that need more, such as coins, add components to the
  /// prefab.
  /// </summary>
  static ObjectPool Pool(string name) {
    ObjectPoolManager manager = ObjectPoolManager.Instance;
    var pool = new GameObject(name).AddComponent<ObjectPool>();
    pool.transform.SetParent(manager.transform);
    pool.prefab = new GameObject(name);
    pool.prefab.SetActive(false);
    pool.prefab.AddComponent<tk2dSprite>();
    pool.prefab.AddComponent<ExplosionParticle>();
    return pool;
  }

  static List<GameObject> Active(ObjectPool pool) {
    return Enumerable.Range(0, pool.transform.childCount).Select(i => pool.transform.GetChild(i).gameObject).Where(go => go.activeSelf).ToList();
  }

  [Fact]
  public void EvmevanCrabBuyShowsTheSlotsThumbnailTriggersAtFullSizeAndCompletesAt2_6() {
    new GameObject("crabs").AddComponent<SpecialCreatureSystem>().creatureSlots = new[] { new SpecialCreatureSystem.CreatureSlot {
      creatureType = SpecialCreatureSystem.CreatureType.EvmevanCrab, CreatureThumbnailSprite = Art("evmevan") } };
    var effect = Engine.Build<EvmevanCrabBuyEffect>("crab");
    // The trigger handler records the icon's scale at the moment it fires, so the check below
    // shows the trigger comes at full size, between 1.25 s and 1.35 s.
    effect.PlayEffect(() => calls.Add("complete"), () => calls.Add("trigger at " + effect.iconContainer.localScale.x));
    Assert.Equal("evmevan", effect.iconSprite.CurrentSprite.name);
    Assert.Equal(Vector3.zero, effect.iconContainer.localScale);
    Run(1.25f);
    Assert.Empty(calls);
    Run(0.1f);
    Assert.Equal(new[] { "trigger at 1" }, calls);
    Run(0.3f);
    Assert.Equal(Vector3.zero, effect.iconContainer.localScale);
    Run(0.9f);
    Assert.Single(calls);
    Run(0.1f);
    // Completion falls between 2.55 s and 2.65 s, the 2.6 of the test name.
    Assert.Equal("complete", calls[1]);
    Assert.False(effect.gameObject.activeSelf);
  }

  [Fact]
  public void NinjaCrabPlaysItsStateWhoseEventKillsTheActiveMonster() {
    var monster = new GameObject("monster").AddComponent<Monster>();
    new GameObject("monsters").AddComponent<MonsterSystem>().ActiveMonster = monster;
    var effect = Engine.Build<NinjaCrabEffect>("ninja");
    effect.animator = effect.gameObject.AddComponent<Animator>();
    // The KillMonster event at 0.5 s into the NinjaCrab state is bracketed by the checks at 0.4 s
    // and 0.6 s.
    effect.animator.AddEvent("NinjaCrab", new AnimationEvent { functionName = "KillMonster", time = 0.5f });
    Play(effect);
    Assert.Equal("NinjaCrab", effect.animator.currentState);
    Run(0.4f);
    Assert.True(monster.gameObject.activeSelf);
    Run(0.2f);
    Assert.False(monster.gameObject.activeSelf);
  }

  [Fact]
  public void ParticleExplosionBurstsBetweenTheAnglesAndCompletesOnceWhenTheFirstArrives() {
    ObjectPool jade = Pool("JadeParticle");
    var effect = Engine.Build<ParticleExplosionEffect>("jade");
    effect.particleAmount = 5;
    effect.startAngle = -30;
    effect.endAngle = 30;
    effect.particleDestination.position = new Vector3(0, 1000, 0);
    Play(effect);
    // The trigger runs inside Play, and the effect's own object is already inactive while its five
    // particles fly on.
    Assert.Equal(new[] { "trigger" }, calls);
    Assert.False(effect.gameObject.activeSelf);
    Assert.Equal(5, Active(jade).Count);
    Run(0.2f);
    // With the destination straight up, Atan2(-x, y) in degrees is each particle's angle from the
    // up axis through the origin, which must lie in -30 to 30 within a small tolerance.
    Assert.All(Active(jade), p => Assert.InRange(System.MathF.Atan2(-p.transform.position.x, p.transform.position.y) * Mathf.Rad2Deg, -30.01f, 30.01f));
    Run(3);
    Assert.Equal(new[] { "trigger", "complete" }, calls);
    Assert.Empty(Active(jade));
  }

  [Fact]
  public void OfflineGoldSpawnsACoinEveryTenthOfTheTimeAndBanksEachShareOnArrival() {
    ObjectPool pool = Pool("CoinEffect");
    pool.prefab.AddComponent<CoinParticle>();
    CoinManager coins = Engine.Build<CoinManager>("coins");
    coins.goldCoinIcon.position = new Vector3(-250, 600, 0);
    var effect = Engine.Build<OfflineGoldEffect>("gold");
    effect.coinCount = 10;
    effect.totalAmount = 1000;
    effect.spawnDuration = 2;
    effect.randomCoinSprite = new[] { Art("coin") };
    Play(effect);
    // spawnDuration / coinCount gives one coin every 2 / 10 = 0.2 s, each carrying 1000 / 10 = 100
    // gold; at 0.1 s only the first coin is out, and by 0.3 s the second is.
    Run(0.1f);
    Assert.Single(Active(pool));
    Assert.Equal(100, Active(pool)[0].GetComponent<CoinParticle>().amount.Value);
    Run(0.2f);
    Assert.Equal(2, Active(pool).Count);
    Run(1.5f);
    // At 1.8 s some coins have landed and some have not, and the total stays a multiple of 100
    // because each arrival banks one whole share.
    Assert.InRange(coins.Gold.Value, 100, 900);
    Assert.Equal(0, coins.Gold.Value % 100);
    Assert.Empty(calls);
    Run(3);
    Assert.Equal(1000, coins.Gold.Value);
    Assert.Empty(Active(pool));
    Assert.Equal(new[] { "complete" }, calls);
  }

  [Fact]
  public void OpenChestShakesBurstsFansThePartsOutAndRevealsThemInTurn() {
    var effect = Engine.Build<OpenChestEffect>("chest");
    effect.chestFragmentsParticleSystem.playOnAwake = false;
    effect.parts = new ChestCustomCreaturePartUI[2];
    effect.partPositions = new Transform[2];
    for (int i = 0; i < 2; i++) {
      effect.parts[i] = Engine.Build<ChestCustomCreaturePartUI>("part", effect.transform);
      effect.parts[i].gameObject.SetActive(false);
      effect.partPositions[i] = new GameObject("at").transform;
      effect.partPositions[i].localPosition = new Vector3(i * 200 - 100, -150, 0);
    }
    effect.gameObject.SetActive(true);
    Play(effect);
    // The shake sound plays within 0.05 s and the burst by 1.05 s, when the chest has shrunk to
    // nothing and each part is under an opaque cover with its item and name hidden.
    Run(0.05f);
    Assert.Equal(new[] { "CHEST_SHAKE" }, AudioSource.Played);
    Run(1f);
    Assert.Equal(new[] { "CHEST_SHAKE", "CHEST_BURST" }, AudioSource.Played);
    Assert.Equal(Vector3.zero, effect.chestSprite.transform.localScale);
    Assert.All(effect.parts, p => Assert.Equal((1f, 0f, 0f), (p.coverSprite.color.a, p.itemSprite.color.a, p.nameText.color.a)));
    Run(0.8f);
    Assert.Equal(new Vector3(100, -150, 0), effect.parts[1].transform.localPosition);
    Assert.Equal("CHEST_ITEM", AudioSource.Played.Last());
    Run(1.2f);
    // At 3.05 s only the first part is uncovered; the second keeps its cover, and three sounds
    // have played.
    Assert.Equal((0f, 1f, 1f), (effect.parts[0].coverSprite.color.a, effect.parts[0].itemSprite.color.a, effect.parts[0].nameText.color.a));
    Assert.Equal(1f, effect.parts[1].coverSprite.color.a);
    Assert.Equal(3, AudioSource.Played.Count);
    Run(1.3f);
    Assert.Equal(4, AudioSource.Played.Count);
    Assert.Empty(calls);
    // Completion waits for the second part's name to fade in, between 4.35 s and 4.45 s.
    Run(0.1f);
    Assert.Equal(1f, effect.parts[1].nameText.color.a);
    Assert.Equal(new[] { "complete" }, calls);
  }

  /// <summary>
  /// Fills the private stat name and description arrays with statSlots text meshes each, sets gold
  /// and blue glow data and adds one glow sprite, using the field names the effect declares.
  /// </summary>
  NewBingoItemEffect BingoEffect(int statSlots) {
    var effect = Engine.Build<NewBingoItemEffect>("bingo");
    foreach (string texts in new[] { "Name", "Desc" })
      SetField(effect, "multiLevelStat" + texts + "Texts", Enumerable.Range(0, statSlots).Select(i => new GameObject(texts).AddComponent<tk2dTextMesh>()).ToArray());
    foreach (string color in new[] { "gold", "blue" }) SetField(effect, color + "GlowData", Art("glow_" + color));
    Field<RotatingGlowEffect>(effect, "rotatingGlow").glowSprites.sprites = new tk2dBaseSprite[] { new GameObject("glow").AddComponent<tk2dSprite>() };
    return effect;
  }

  [Fact]
  public void NewBingoItemBreaksTheSealRevealsTheStatsAndReturnsTheIconOnClick() {
    new GameObject("colors").AddComponent<ColorSettingManager>().uiNameColor = new Color(1, 0, 0);
    NewBingoItemEffect effect = BingoEffect(3);
    var skill = new MonthlySkillManager.MonthlyMultiLevelSkill { Icon = Art("icon"), ColorType = MonthlySkillSettings.ColorType.Gold,
      SkillType = MonthlySkillSettings.SkillType.Memory, nameKey = "SKILL_NAME_CRAB_MEMORY", Level = 3, SkillStats = new List<Stat> {
        new Stat { type = Stat.StatType.AllCreatureDamage, amount = 10 }, new Stat { type = Stat.StatType.GoldDropped, amount = 5 } } };
    effect.SetBingoItem(skill, new Vector3(200, -300, 0), new Vector3(-300, 400, 0), hasAddDesc: true);
    Play(effect);
    var names = Field<tk2dTextMesh[]>(effect, "multiLevelStatNameTexts");
    var descs = Field<tk2dTextMesh[]>(effect, "multiLevelStatDescTexts");
    var glow = Field<RotatingGlowEffect>(effect, "rotatingGlow");
    Assert.Equal("Crab Memory", Field<tk2dTextMesh>(effect, "skillTitleText").text);
    Assert.Equal("Creature Damage ^CFF0000FF+10%^CFFFFFFFF", names[0].text);
    Assert.Equal("Monsters drop ^CFFFFFFFF15%^CFFFFFFFF more gold", descs[1].text);
    Assert.Equal(("", ""), (names[2].text, descs[2].text));
    Assert.Equal("glow_gold", glow.glowSprites.sprites[0].CurrentSprite.name);
    Run(2.2f);
    // The click at 2.2 s does not break the seal at once. Within the next 0.75 s the break sound
    // plays, the seal turns transparent, and the icon, glow and first description turn opaque.
    effect.Overlay.SimulateClick();
    Assert.DoesNotContain("RUNE_BREAK", AudioSource.Played);
    Run(0.75f);
    Assert.Contains("RUNE_BREAK", AudioSource.Played);
    Assert.Equal((0f, 1f, 1f, 1f), (Field<tk2dBaseSprite>(effect, "sealedItem").color.a, effect.IconSprite.color.a, glow.GetGlowSpritesAlpha(), descs[0].color.a));
    effect.Overlay.SimulateClick();
    Run(0.95f);
    Assert.Empty(calls);
    // The back button stays disabled until completion, which comes between 0.95 s and 1.05 s after
    // the second click.
    Assert.False(UIManager.Instance.IsBackButtonEnabled);
    Run(0.1f);
    Assert.Equal(new[] { "complete" }, calls);
    Assert.True(UIManager.Instance.IsBackButtonEnabled);
    Assert.False(effect.gameObject.activeSelf);
    // The icon ends at the first position passed to SetBingoItem, with z at -0.1.
    Assert.Equal(new Vector3(200, -300, -0.1f), effect.IconSprite.transform.position);
  }

  [Fact]
  public void NewBingoItemUnsealedShowsTheDescriptionWaitsHalfASecondAndFadesOutWhenAsked() {
    NewBingoItemEffect effect = BingoEffect(1);
    var skill = new MonthlySkillManager.MonthlySkill { Icon = Art("icon"), ColorType = MonthlySkillSettings.ColorType.Blue,
      nameKey = "SKILL_NAME_LUCKY", descriptionKey = "SKILL_DESC_LUCKY" };
    effect.SetBingoItem(skill, new Vector3(200, -300, 0), Vector3.zero, fadeout: true, isSealed: false);
    Play(effect);
    Assert.False(Field<tk2dBaseSprite>(effect, "sealedItem").gameObject.activeSelf);
    Assert.Equal("SKILL_DESC_LUCKY", Field<tk2dTextMesh>(effect, "skillDescriptionText").text);
    Run(0.95f);
    // The overlay takes no clicks until about 1 s: it is still disabled at 0.95 s, and the click
    // comes at 1.05 s.
    Assert.False(effect.Overlay.enabled);
    Run(0.1f);
    effect.Overlay.SimulateClick();
    Run(1.75f);
    Assert.Equal(0, effect.overlaySprite.color.a);
    Assert.InRange(effect.IconSprite.color.a, 0.01f, 0.99f);
    Assert.Empty(calls);
    Run(0.1f);
    // With fadeout set, the overlay is gone and the icon partly faded 1.75 s after the click; by
    // 1.85 s the icon is invisible and completion has run.
    Assert.Equal(0, effect.IconSprite.color.a);
    Assert.Equal(new[] { "complete" }, calls);
  }

  [Fact]
  public void BingoChestRewardItemGrowsInAfterTheDelayAndShrinksAwayOnClick() {
    var effect = Engine.Build<BingoChestRewardItemEffect>("reward");
    effect.SetParams(new Vector3(0, 100, 0), Art("chest"), effect.GetMultiplyFormat(5));
    effect.SetDelay(0.5f);
    Play(effect);
    Assert.Equal(("chest", "x5"), (effect.iconSprite.CurrentSprite.name, effect.multiplyNo.text));
    Assert.False(UIManager.Instance.IsBackButtonEnabled);
    Run(0.45f);
    // This click at 0.45 s falls inside the 0.5 s delay and is ignored: the icon still grows to
    // full size and nothing completes.
    effect.overlay.SimulateClick();
    Run(0.5f);
    Assert.Equal(Vector3.one, effect.iconContainer.localScale);
    Assert.Equal(1, effect.multiplyNo.color.a, 3);
    Assert.Empty(calls);
    effect.overlay.SimulateClick();
    Run(0.25f);
    Assert.Empty(calls);
    Run(0.1f);
    // The second click shrinks the icon to zero and completes between 0.25 s and 0.35 s later,
    // which enables the back button again.
    Assert.Equal(new[] { "complete" }, calls);
    Assert.Equal(Vector3.zero, effect.iconContainer.localScale);
    Assert.True(UIManager.Instance.IsBackButtonEnabled);
    Assert.False(effect.gameObject.activeSelf);
  }
}
