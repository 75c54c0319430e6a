/*
 * Fills a statistics pop-up with the player's current figures each time it is about to be shown,
 * and lets the player share them through a button. Init hooks the share button, and
 * PrepareBeforeShowPopUp then pulls values from several singleton systems and managers and writes
 * each one, formatted, into its own text mesh. Nothing is cached between showings, so each opening
 * reads fresh values.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class StatisticsPopUp : PopUp
{
    /// <summary>
    /// Subscribes the share handler only when the base Init succeeds, and passes the base result
    /// through unchanged.
    /// </summary>
    public override bool Init()
    {
        if (base.Init())
        {
            facebookShareButton.OnClick += FacebookShareClickHandler;
            return true;
        }

        return false;
    }

    protected override void PrepareBeforeShowPopUp()
    {   
        base.PrepareBeforeShowPopUp();

        // Shared by the percentage fields: a value of 25 becomes "25%".
        string percentFormat = "{0}%";

        totalQueenLevelsText.SetText(AutoCreatureSystem.Instance.GetTotalLevels().ToString());
        allDamageIncreaseText.SetText(string.Format(percentFormat, GlobalStatSystem.Instance.AllCreatureDamageIncrease));
        allAmethystDamageIncreaseText.SetText(string.Format(percentFormat, GlobalStatSystem.Instance.AllKrillDamageIncrease));
        allEmeraldDamageIncreaseText.SetText(string.Format(percentFormat, GlobalStatSystem.Instance.AllCrabDamageIncrease));
        allGarnetDamageIncreaseText.SetText(string.Format(percentFormat, GlobalStatSystem.Instance.AllLobsterDamageIncrease));

        // With no prestige yet there is no last prestige date to measure from, so a dash is shown
        // instead of a duration.
        if (PlayerSystem.Instance.PrestigeCount < 1)
        {
            timeSinceLastEcdysisText.SetText("-");
        }
        else
        {
            // Elapsed time is the server UTC time minus the last prestige date, converted to float
            // seconds before being turned into an hours-and-minutes string.
            timeSinceLastEcdysisText.SetText(DateTimeEx.SecondsToHourMinutesString(
            (float)
                (TimeManager.Instance.ServerUtcTime - PlayerSystem.Instance.LastPrestigeDate).TotalSeconds
        ));
        }

        goldDropMultiplierText.SetText(string.Format(percentFormat, GlobalStatSystem.Instance.GoldDropped));
        totalGoldText.SetText(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedGold).ToGameDisplayString());
        totalClicksText.SetText(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedClicks).ToGameDisplayString());
        totalMonsterKillsText.SetText(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedMonsterKills).ToGameDisplayString());
        totalBossKillsText.SetText(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedBossKills).ToGameDisplayString());
        totalCriticalsText.SetText(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedCriticals).ToGameDisplayString());
        // N0 formats the distance with group separators and no decimals in the current culture,
        // and a metre suffix is then added.
        furthestDistanceText.SetText(
            string.Format(
                "{0}m",
                StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.HighestDistanceReached).ToString("N0")
            )
        );
        totalEcdysisText.SetText(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedPrestiges).ToString("N0"));
        // Slot indices 0, 1 and 2 feed the three evolution lines, each shown as collected over
        // total, such as 4/12.
        amethystEvolutionsCollectedText.SetText(
            string.Format(
                "{0}/{1}",
                EvolutionManager.Instance.GetSlotEvolutionCount(0),
                EvolutionManager.Instance.GetSlotTotalEvolutionCount(0)
            )
        );
        emeraldEvolutionsCollectedText.SetText(
            string.Format(
                "{0}/{1}",
                EvolutionManager.Instance.GetSlotEvolutionCount(1),
                EvolutionManager.Instance.GetSlotTotalEvolutionCount(1)
            )
        );
        garnetEvolutionsCollectedText.SetText(
            string.Format(
                "{0}/{1}",
                EvolutionManager.Instance.GetSlotEvolutionCount(2),
                EvolutionManager.Instance.GetSlotTotalEvolutionCount(2)
            )
        );
        goldenMonstersKilledText.SetText(
            StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedGoldenMonstersKilled).ToGameDisplayString()
        );
        // Play time adds the seconds since the last save load to the stored accumulated total:
        // stored 3600, loaded at Time.time 100 and shown at 400 gives 3900 seconds.
        playTimeText.SetText(
            DateTimeEx.SecondsToHourMinutesString(
                Time.time - SaveGameSystem.Instance.LastSaveLoadTime +
                Convert.ToSingle(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedPlayTime))
            )
        );
        dnaText.SetText(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedRelicsCollected).ToGameDisplayString());
        firefliesText.SetText(StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedFairiesActivated).ToGameDisplayString());
    }

    private void FacebookShareClickHandler()
    {
        // Delegates the whole share to GameManager; the pop-up passes no data along.
        GameManager.Instance.ShareFacebookStats();
    }

    /// <summary>
    /// Unity loads values serialized under the name totalQueenSkillsText into this field, so
    /// existing scene or prefab references keep working.
    /// </summary>
    [FormerlySerializedAs("totalQueenSkillsText")]
    public tk2dTextMesh totalQueenLevelsText;
    public tk2dTextMesh allDamageIncreaseText;
    public tk2dTextMesh allAmethystDamageIncreaseText;
    public tk2dTextMesh allEmeraldDamageIncreaseText;
    public tk2dTextMesh allGarnetDamageIncreaseText;
    public tk2dTextMesh timeSinceLastEcdysisText;
    public tk2dTextMesh goldDropMultiplierText;
    public tk2dTextMesh totalGoldText;
    public tk2dTextMesh totalClicksText;
    public tk2dTextMesh totalMonsterKillsText;
    public tk2dTextMesh totalBossKillsText;
    public tk2dTextMesh totalCriticalsText;
    public tk2dTextMesh furthestDistanceText;
    public tk2dTextMesh totalEcdysisText;
    public tk2dTextMesh amethystEvolutionsCollectedText;
    public tk2dTextMesh emeraldEvolutionsCollectedText;
    public tk2dTextMesh garnetEvolutionsCollectedText;
    public tk2dTextMesh goldenMonstersKilledText;
    public tk2dTextMesh playTimeText;
    public tk2dTextMesh dnaText;
    public tk2dTextMesh firefliesText;
    /// <summary>
    /// Wired to FacebookShareClickHandler in Init.
    /// </summary>
    public SpriteButton facebookShareButton;
}
