/*
 * Shows a modal reveal of one monthly skill and then returns its icon toward a target point.
 * SetBingoItem stores the skill, the target point and the seal's start point, and clears any
 * custom sequences unless hasCustomSeq is true, so SetCustomSequences must be called after it.
 * PlayEffect fills and hides the icon and texts, then builds a DOTween sequence: when sealed, the
 * seal flies in, grows, shakes and bursts; then the glow, icon and texts fade in and the overlay
 * is re-enabled. Clicking the overlay calls StopEffect, which fades the content, runs the closing
 * motion and reports completion. The back button stays disabled from PlayEffect until that final
 * callback.
 */
using DG.Tweening;
using UnityEngine;

public class NewBingoItemEffect : VisualEffect
{
	/// <summary>
	/// Icon scale while shown; 1 / 0.59 rounds to 1.6949, the same factor as sealSizeUp in
	/// PlayEffect, and DefaultRuneMove scales the icon back to 1.
	/// </summary>
	private const float BIG_SCALE = 1.6949f;

    /// <summary>
    /// Click catcher that ends the reveal; it is disabled while sequences run and is re-enabled by
    /// the last step of the appear sequence.
    /// </summary>
    [SerializeField] private tk2dUIItem overlay;
    [SerializeField] private tk2dBaseSprite skillIconSprite;
    [SerializeField] private tk2dTextMesh skillDescriptionText;
    [SerializeField] private tk2dTextMesh skillTitleText;
    /// <summary>
    /// Name and description lines are matched to stat slots by index, and any line without a
    /// matching stat is set to empty text.
    /// </summary>
    [SerializeField] private tk2dTextMesh[] multiLevelStatNameTexts;
    [SerializeField] private tk2dTextMesh[] multiLevelStatDescTexts;
    [SerializeField] private tk2dBaseSprite sealedItem;

    [SerializeField]
    private ParticleSystem burstEffect;

    [SerializeField] private ParticleSystem glowEffect;
    [SerializeField] private RotatingGlowEffect rotatingGlow;

    [Space(5)]
    [SerializeField, Header("GlowSpritesData")] private tk2dSpriteData purpleGlowData;
    [SerializeField] private tk2dSpriteData greenGlowData;
    [SerializeField] private tk2dSpriteData redGlowData;
    [SerializeField] private tk2dSpriteData goldGlowData;
    [SerializeField] private tk2dSpriteData blueGlowData;
    [SerializeField] private tk2dSpriteData legendaryGlowData;

    private MonthlySkillManager.MonthlySkill monthlySkill;
    private Vector3 itemPosition;
    private Vector3 sealStart;
    private Vector3 sealEnd;
    private bool hasFadeOut;
    private bool isSealed;
    private bool hasAddDesc;
    /// <summary>
    /// When set, startSequence runs before the reveal and endSequence replaces DefaultRuneMove in
    /// StopEffect.
    /// </summary>
    private Sequence startSequence;
    private Sequence endSequence;

    public tk2dBaseSprite IconSprite => skillIconSprite;

    public tk2dUIItem Overlay => overlay;

    /// <summary>
    /// Backdrop that is dimmed to 0.5 alpha while playing and cleared to 0 only when hasFadeOut is
    /// true.
    /// </summary>
    public tk2dBaseSprite overlaySprite;
	
    void Awake()
    {
        overlay.OnClick += OverlayClickHandler;
    }

    void OverlayClickHandler()
    {
        StopEffect();
    }

    public void SetBingoItem(MonthlySkillManager.MonthlySkill monthlySkill, Vector3 itemPosition, Vector3 start,
        bool fadeout = false, bool isSealed = true, bool hasCustomSeq = false, bool hasAddDesc = false)
    {
        this.monthlySkill = monthlySkill;
        this.itemPosition = itemPosition;
        sealStart = start;
        hasFadeOut = fadeout;
        rotatingGlow.SetGlowSprites(GetGlowSpriteData(monthlySkill.ColorType));

        // Without this, sequences from an earlier reveal would be replayed on the next one.
        if (!hasCustomSeq)
        {
            startSequence = null;
            endSequence = null;
        }

        this.isSealed = isSealed;
        sealedItem.gameObject.SetActiveWithCheck(isSealed);

        this.hasAddDesc = hasAddDesc;
    }

    public void SetCustomSequences(Sequence startSequence = null, Sequence endSequence = null)
    {
        this.startSequence = startSequence;
        this.endSequence = endSequence;
    }

    /// <summary>
    /// Any colour not listed falls back to the purple set.
    /// </summary>
    tk2dSpriteData GetGlowSpriteData(MonthlySkillSettings.ColorType colorType)
    {
        switch (colorType)
        {
            case MonthlySkillSettings.ColorType.Purple:
                return purpleGlowData;
            case MonthlySkillSettings.ColorType.Green:
                return greenGlowData;
            case MonthlySkillSettings.ColorType.Red:
                return redGlowData;
            case MonthlySkillSettings.ColorType.Gold:
                return goldGlowData;
            case MonthlySkillSettings.ColorType.Blue:
                return blueGlowData;
            case MonthlySkillSettings.ColorType.Legendary:
                return legendaryGlowData;
        }

        return purpleGlowData;
    }

    public override void PlayEffect(System.Action onCompleteHandler, System.Action onTriggerHandler)
    {
        base.PlayEffect(onCompleteHandler, onTriggerHandler);

        overlaySprite.SetAlpha(0.5f);

        // Keeps a click from starting StopEffect before the reveal has finished.
        overlay.enabled = false;

        MonoSingleton<UIManager>.Instance.IsBackButtonEnabled = false;

        rotatingGlow.ResetEffects();
        skillIconSprite.SetAlpha(0);
        skillTitleText.SetAlpha(0);
        skillDescriptionText.SetAlpha(0);

        foreach (var text in multiLevelStatNameTexts)
        {
            text.SetAlpha(0);
        }

        foreach (var text in multiLevelStatDescTexts)
        {
            text.SetAlpha(0);
        }

        // A previous run leaves the seal at alpha 0 and at a larger scale, so it is reset before
        // being animated again.
        if (isSealed)
        {
            sealedItem.transform.position = sealStart;
            sealedItem.SetAlpha(1);
            sealedItem.scale = Vector3.one;
        }

        //Setting Values
        skillIconSprite.SetSprite(monthlySkill.Icon);

        skillTitleText.SetText(monthlySkill.Name);

        if (hasAddDesc)
        {
            // Only Memory skills fill the stat lines. With hasAddDesc set, no text is assigned
            // here for any other skill type.
            if (monthlySkill.SkillType == MonthlySkillSettings.SkillType.Memory)
            {
                var multiLvSkill = monthlySkill as MonthlySkillManager.MonthlyMultiLevelSkill;
                for (int i = 0; i < multiLevelStatNameTexts.Length; i++)
                {
                    // For example, with three lines and two stats, the third line is blanked.
                    if (multiLvSkill.SkillStats.HasIndex(i))
                    {
                        var skillStat = multiLvSkill.SkillStats[i];

                        int amount = skillStat.amount;

                        var name = skillStat.GetName();

                        // The line reads as the name followed by "+amount%" in the UI name colour,
                        // then switches back to white; an amount of 15 shows "+15%".
                        multiLevelStatNameTexts[i]
                            .SetText($"{name} {MonoSingleton<ColorSettingManager>.Instance.uiNameColor.ToTk2dTextColorCode()}+{amount}%{Color.white.ToTk2dTextColorCode()}");
                    }
                    else
                    {
                        multiLevelStatNameTexts[i].SetText(string.Empty);
                    }
                }

                for (int i = 0; i < multiLevelStatDescTexts.Length; i++)
                {
                    if (multiLvSkill.SkillStats.HasIndex(i))
                    {
                        // The cast truncates toward zero, so 12.7 becomes 12. The format receives
                        // the value as {0} and white colour codes as {1} and {2}.
                        int levelValue = (int) multiLvSkill.GetLevelStatAmounts()[i];
                        var descFormat = Stat.GetDescriptionFormat(multiLvSkill.SkillStats[i].type);

                        multiLevelStatDescTexts[i].SetText(string.Format(descFormat, levelValue, Color.white.ToTk2dTextColorCode(), Color.white.ToTk2dTextColorCode()));
                    }
                    else
                    {
                        multiLevelStatDescTexts[i].SetText(string.Empty);
                    }
                }
            }
        }
        else
            skillDescriptionText.SetText(monthlySkill.Description);

        // The icon is centred and enlarged first so that sealEnd can be read from its final world
        // position.
        skillIconSprite.transform.localPosition = new Vector3(0f, 0f, -0.1f);
        skillIconSprite.scale = Vector3.one * BIG_SCALE;

        sealEnd = skillIconSprite.transform.position;
        // The z is set one unit below the overlay's z, while x and y come from the icon.
        sealEnd.z = overlay.transform.position.z - 1f;

        // The seal grows by 1/0.59 (about 1.695) to match the enlarged icon, then settles to 0.9
        // of that (about 1.525).
        Vector3 sealSizeUp = Vector3.one / 0.59f;

        Sequence appearSequence = DOTween.Sequence();

        if (startSequence != null)
        {
            // Prepend puts the custom opening before everything appended later.
            appearSequence.Prepend(startSequence);
        }

        if (isSealed)
        {
            // The seal moves to sealEnd in 0.3s while scaling up and shaking, then shrinks over
            // 1s. It then plays the burst and rune sound and is hidden 0.1s later.
            appearSequence
                .Append(sealedItem.transform.DOMove(sealEnd, 0.3f)).AppendInterval(0.2f)
                .Join(sealedItem.transform.DOScale(sealSizeUp, 0.3f))
                .Join(sealedItem.transform.DOShakePosition(1f, new Vector3(25f, 25f, 0f)))
                .Append(sealedItem.transform.DOScale(sealSizeUp * 0.9f, 1f))
                .AppendCallback(() =>
                {
                    burstEffect.Play();
                    MonoSingleton<AudioManager>.Instance.PlaySoundEffect(Audio.RUNE_BREAK);
                }).AppendInterval(0.1f)
                .AppendCallback(() => sealedItem.SetAlpha(0));
        }

        // The glow and icon fade in together, followed by the title, with the description or stat
        // lines joined to the title's fade.
        appearSequence.Append(DOTween.To(rotatingGlow.GetGlowSpritesAlpha, rotatingGlow.SetGlowSpritesAlpha, 1f, .1f))
            .Join(skillIconSprite.DOToAlpha(1, 0.3f)).AppendInterval(0.1f)
            .Append(skillTitleText.DOToAlpha(1, 0.1f));

        if (hasAddDesc)
        {
            foreach (var textMesh in multiLevelStatNameTexts)
            {
                appearSequence.Join(textMesh.DOToAlpha(1, 0.1f));
            }

            foreach (var textMesh in multiLevelStatDescTexts)
            {
                appearSequence.Join(textMesh.DOToAlpha(1, 0.1f));
            }
        }
        else
        {
            appearSequence.Join(skillDescriptionText.DOToAlpha(1, 0.1f));
        }

        if (!isSealed)
        {
            // Without a seal the reveal is short, so a 0.5s pause comes before the overlay becomes
            // clickable.
            appearSequence.AppendInterval(0.5f);
        }

        appearSequence.AppendCallback(() => { overlay.enabled = true; });

        gameObject.SetActiveWithCheck(true);
        MonoSingleton<AudioManager>.Instance.PlaySoundEffect(Audio.ARTIFACT_BOUGHT);
    }

    public override void StopEffect()
    {
        base.StopEffect();

        overlay.enabled = false;

        // The glow fades over 0.2s, then the title and description fade together over 0.3s.
        Sequence disappearSequence = DOTween.Sequence().Append(DOTween.To(rotatingGlow.GetGlowSpritesAlpha,
                rotatingGlow.SetGlowSpritesAlpha, 0, .2f))
            .Append(skillTitleText.DOToAlpha(0, 0.3f))
            .Join(skillDescriptionText.DOToAlpha(0, 0.3f));

        if (endSequence != null)
        {
            disappearSequence.Append(endSequence);
        }
        else
        {
            //Default Motion
            disappearSequence.Append(DefaultRuneMove());
        }

        // Without fade-out, the backdrop keeps its 0.5 alpha and the icon stays visible at its end
        // position until the GameObject is deactivated.
        if (hasFadeOut)
        {
            disappearSequence.AppendCallback(() => overlaySprite.SetAlpha(0))
                .AppendInterval(0.5f)
                .Append(skillIconSprite.DOToAlpha(0, 0.3f));
        }

        // This runs only after every earlier step, so the back button returns and completion is
        // reported once the closing motion has ended.
        disappearSequence.AppendCallback(() =>
        {
            MonoSingleton<UIManager>.Instance.IsBackButtonEnabled = true;

            InvokeCompleteEvent();
            gameObject.SetActiveWithCheck(false);
        });
    }

    /// <summary>
    /// Takes only x and y from itemPosition and keeps the icon's current z. It moves and rescales
    /// the icon from BIG_SCALE to 1 over 0.5s.
    /// </summary>
    Sequence DefaultRuneMove()
    {
        Vector3 itemPos = new Vector3(itemPosition.x, itemPosition.y, skillIconSprite.transform.position.z);
        return DOTween.Sequence().Append(skillIconSprite.transform.DOMove(itemPos, 0.5f))
            .Join(skillIconSprite.DOToScale(Vector3.one, 0.5f));
    }
}
