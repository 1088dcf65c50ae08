/*
 * Checks the saved progress store through fresh and reloaded runs. Each test calls Play.NewRun
 * before GameData.Init, which clears the prefs and the boot flag, so every check starts from
 * defaults. Reload checks run NewRun(keepSave: true) and then Init again, and expect back only
 * what was stored before. The last two tests call the rank calculation and the stage data parser
 * directly, without the save.
 */
using UnityEngine;
using Xunit;

// The save data and the stage data.
public class GameDataTests
{
    [Fact]
    public void FirstBootGivesDefaults()
    {
        Play.NewRun();
        GameData.Init();
        // Machine 0, and colour 0 of any machine, are owned from the start. The next index of each
        // is not.
        Assert.True(GameData.PurchasedMachine(0));
        Assert.False(GameData.PurchasedMachine(1));
        Assert.True(GameData.PurchasedMachineColor(4, 0));
        Assert.False(GameData.PurchasedMachineColor(4, 1));
        // Left weapon 0 starts with a data value of 1, not 0.
        Assert.Equal(1, GameData.GetWeaponLData(0));
        Assert.False(GameData.PurchasedWeaponR(1));
        Assert.Equal(0, GameData.Money);
        Assert.Equal(1.0f, GameData.BgmVolume);
        Assert.False(GameData.IsTutorialEnded);
        Assert.True(GameData.IsStageUnlocked(0));
        Assert.False(GameData.IsStageUnlocked(1));
    }

    [Fact]
    public void PurchasesCheckMoneyAndCapsPayAndAreLoadedByTheNextRun()
    {
        Play.NewRun();
        GameData.Init();
        GameData.Money = 1000;
        // A price of 1001 is more than the 1000 held, so the check fails. A price of 300 fits.
        Assert.False(GameData.PurchasableMachine(1, 1001));
        Assert.True(GameData.PurchasableMachine(1, 300));
        GameData.PurchaseMachine(1, 300);
        // Once machine 1 is owned, the same offer is refused, so a purchase cannot repeat.
        Assert.False(GameData.PurchasableMachine(1, 300));
        Assert.True(GameData.PurchasableMachineColor(1, 2, 100));
        GameData.PurchaseMachineColor(1, 2, 100);
        Assert.False(GameData.PurchasableMachineColor(1, 2, 100));
        GameData.PurchaseWeaponL(1, 100);
        GameData.PurchaseWeaponR(2, 100);
        GameData.PurchasePowerUp(0, 100);
        Assert.True(GameData.EnablePowerUpHyperArmor());
        // With left weapon 3's data set to 5, even a free purchase is refused. The limit here is
        // on the data value, not on money.
        GameData.SetWeaponLData(3, 5);
        Assert.False(GameData.PurchasableWeaponL(3, 0));
        GameData.PurchaseConsume(0, 100);
        // One purchase of consumable 0 is enough to refuse a free second one.
        Assert.False(GameData.PurchasableConsume(0, 0));
        GameData.SetConsumeData(3, GameDefine.MAX_CONSUME_ITEM);
        // Slot 3 at MAX_CONSUME_ITEM is refused, while untouched slot 2 accepts a price of 0.
        Assert.False(GameData.PurchasableConsume(3, 0));
        Assert.True(GameData.PurchasableConsume(2, 0));
        GameData.SetEquipmentMachine(1);
        GameData.SetEquipmentMachineColor(1, 2);
        GameData.Save();
        // AddMoney clamps at MAX_MONEY instead of overflowing. It runs after Save, so the reload
        // must not see it.
        GameData.AddMoney(int.MaxValue / 2);
        Assert.Equal(GameDefine.MAX_MONEY, GameData.Money);

        Play.NewRun(keepSave: true);
        GameData.Init();
        // 1000 minus 300, then five purchases of 100, leaves the 200 that was saved.
        Assert.Equal(200, GameData.Money);
        Assert.True(GameData.PurchasedMachine(1));
        Assert.True(GameData.PurchasedMachineColor(1, 2));
        Assert.Equal(1, GameData.GetWeaponLData(1));
        Assert.True(GameData.PurchasedWeaponR(2));
        Assert.Equal(1, GameData.GetConsumeData(0));
        Assert.Equal(1, GameData.GetEquipmentMachine());
        Assert.Equal(2, GameData.GetEquipmentMachineColor(1));
    }

    [Fact]
    public void UseCosumeSpendsAllButTheFirstItem()
    {
        Play.NewRun();
        GameData.Init();
        GameData.SetConsumeData(0, 1);
        GameData.SetConsumeData(2, 1);
        // Using item 0 succeeds but leaves its count at 1. Item 2 at count 1 can be used once and
        // is then refused.
        Assert.True(GameData.UseCosume(0));
        Assert.Equal(1, GameData.GetConsumeData(0));
        Assert.True(GameData.UseCosume(2));
        Assert.False(GameData.UseCosume(2));
    }

    [Fact]
    public void StageScoreKeepsTheBestsRanksAndUnlocks()
    {
        Play.NewRun();
        GameData.Init();
        // A first clear gives rank 1, a new record, and unlocks only stage 1.
        GameData.UpdateStageScore(0, 100.0f, 40, 40, 10, 0);
        Assert.Equal(1, GameData.GetStageRank(0));
        Assert.True(GameData.IsNewRecord);
        Assert.True(GameData.IsStageUnlocked(1));
        Assert.False(GameData.IsStageUnlocked(2));

        // Each rating keeps its own best. The slower 120 s keeps time 100, health 40 stays above
        // 30, accuracy rises to 95, and CQB stays 10 over 5.
        GameData.UpdateStageScore(0, 120.0f, 30, 95, 5, 0);
        Assert.False(GameData.IsNewRecord);
        Assert.Equal(100.0f, GameData.GetStageClearTime(0));
        Assert.Equal(40, GameData.GetStageHealthRating(0));
        Assert.Equal(95, GameData.GetStageAccuracyRating(0));
        Assert.Equal(10, GameData.GetStageCQBRating(0));

        // A 25 s clear with high ratings is a new record and raises the rank to 3.
        GameData.UpdateStageScore(0, 25.0f, 95, 95, 50, 10);
        Assert.True(GameData.IsNewRecord);
        Assert.Equal(3, GameData.GetStageRank(0));
        Assert.Equal(25.0f, GameData.GetStageClearTime(0));

        Play.NewRun(keepSave: true);
        GameData.Init();
        Assert.Equal(3, GameData.GetStageRank(0));
        Assert.Equal(25.0f, GameData.GetStageClearTime(0));
    }

    [Theory]
    [InlineData(30.0f, 90, 90, 0, 3)]
    [InlineData(60.0f, 70, 70, 10, 3)]
    [InlineData(60.0f, 70, 70, 1, 2)]
    [InlineData(90.0f, 50, 50, 1, 1)]
    [InlineData(91.0f, 10, 10, 10, 1)]
    public void CalcStageRankRatesTimeHealthAccuracyAndBeats(float time, int health, int accuracy, int beats, int rank)
    {
        // Rows two and three differ only in beats (10 against 1) and fall from rank 3 to 2. A 91 s
        // time still gets rank 1.
        Assert.Equal(rank, GameData.CalcStageRank(time, health, accuracy, beats));
    }

    [Fact]
    public void SurvivalScoreKeepsEachBest()
    {
        Play.NewRun();
        GameData.Init();
        GameData.UpdateSurvivalScore(10, 5, 30.0f);
        // This call has fewer coins and less time but more kills. After the reload each field
        // holds its own maximum: 10, 8 and 30.
        GameData.UpdateSurvivalScore(5, 8, 20.0f);
        Play.NewRun(keepSave: true);
        GameData.Init();
        Assert.Equal(10, GameData.SurvivalHighestCoins);
        Assert.Equal(8, GameData.SurvivalHighestKills);
        Assert.Equal(30.0f, GameData.SurvivalHighestTime);
    }

    [Theory]
    [InlineData("1,2,3\n4,5,6\n")]
    [InlineData("1,2,3\n4,5,6")]
    public void StageDataParserReadsNumbersInOrder(string csv)
    {
        // Both inputs give a 228-entry array whatever the input length: the six numbers in row
        // order, then 0 in the seventh entry.
        int[] data = StageDataParser.Parse(new TextAsset { text = csv });
        Assert.Equal(228, data.Length);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 0 }, data[0..7]);
    }
}
