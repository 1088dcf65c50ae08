/*
 * Plays SceneGame through its count, main, pause, clear, game-over and result states, using Play's
 * scripted commands and buttons sent by name. The tests check the ranks, unlocks, consumables and
 * tutorial flag saved in GameData, and the counters in GameSystem. ClearToResult is the shared
 * path: boot, optionally unlock a level by ranking the one before it, start that stage, optionally
 * force gold ratings, kill every enemy and wait. Play.NewRun(keepSave: true) followed by
 * GameData.Init checks that progress survived as saved data.
 */
using UnityEngine;
using Xunit;

// SceneGame's states and buttons, played from the example.
public class FlowTests
{
    static void KillAll()
    {
        // The tag search returns an array, so enemies destroyed during the loop do not disturb it.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) enemy.SendMessage("ApplyDamage", 100f);
    }

    // a play's ratings that give the gold rank
    static void Gold()
    {
        // Shots equal hits (100% accuracy), with 10 beat hits.
        GameSystem.ShootNum = GameSystem.ShootHitNum = GameSystem.BeatHitNum = 10;
    }

    // a play started from the menu at the level (unlocked), cleared
    static void ClearToResult(int level = 0, bool gold = false)
    {
        Play.Booted();
        // A rank on the previous level unlocks this one: level 2 ranks index 1.
        if (level > 0) GameData.SetStageRank(level - 1, 1);
        Play.Stage(level);
        if (gold) Gold();
        KillAll();
        Play.Do("wait 1.2");
    }

    [Fact]
    public void LastEnemyDeadClearsRecordsAndShowsTheResultThenRestartReplaysTheLevel()
    {
        ClearToResult(2);
        Assert.Equal(2, GameSystem.Kills);
        Assert.Equal("GameStageClearState", Play.State);
        // The saved rank equals the one computed from elapsed time, 100 health and zeros for the
        // other two ratings, since nothing was shot or beaten.
        Assert.Equal(GameData.CalcStageRank(GameSystem.GameElapsedTime, 100, 0, 0), GameData.GetStageRank(2));
        Assert.True(GameData.IsNewRecord);
        Assert.True(GameData.IsStageUnlocked(3));
        Assert.Equal(100, GameData.GetStageHealthRating(2));
        // Waits 3 s, then Escape and a held touch lead from the clear to the result, where the
        // shot counter reads 0.
        Play.Do("wait 3", "key Escape", "down 0 6", "hold 0 6", "wait 0.5");
        Assert.Equal("GameResultState", Play.State);
        Assert.Equal(0, GameSystem.ShootNum);
        Assert.NotNull(GameObject.Find("PanelResult"));
        Play.Do("send SceneGame OnClickRestartButton");
        // Stage indices start at 0 and scene names at 1, so index 2 reloads level_03.
        Assert.Equal("level_03", Application.loadedLevelName);
        Play.NewRun(keepSave: true);
        GameData.Init();
        Assert.True(GameData.IsStageUnlocked(3));
    }

    [Fact]
    public void NextLoadsTheNextLevelAfterAClear()
    {
        ClearToResult();
        Play.Do("wait 3", "send SceneGame OnClickResultNextButton");
        Assert.Equal("level_02", Application.loadedLevelName);
        // Next moves to index 1 (level_02), which begins in the count-down state.
        Assert.Equal(1, GameSystem.StageNo);
        Play.Do("wait 0.1");
        Assert.Equal("GameCountState", Play.State);
    }

    [Fact]
    public void GameOverLeadsToTheResultAndNextRetriesTheSameLevel()
    {
        Play.Booted();
        Play.Stage();
        Play.Robot.SendMessage("ApplyDamage", 1000f);
        Play.Do("wait 0.1");
        Assert.Equal("GameGameOverState", Play.State);
        Assert.True(GameSystem.IsGameOver);
        Assert.False(GameSystem.GameStart);
        Play.Do("wait 3");
        Assert.Equal("GameResultState", Play.State);
        // Resurrection restores full HP and returns straight to play.
        Play.Do("send SceneGame Resurrection");
        Assert.Equal("GameMainState", Play.State);
        Assert.Equal(100, Play.Robot.GetComponent<Vitality>().HP);
        Assert.False(GameSystem.IsGameOver);
        Assert.True(GameSystem.GameStart);
        Play.Robot.SendMessage("ApplyDamage", 1000f);
        // After a second death, Next retries level_01 at index 0 instead of advancing.
        Play.Do("wait 3.2", "send SceneGame OnClickResultNextButton");
        Assert.Equal("level_01", Application.loadedLevelName);
        Assert.Equal(0, GameSystem.StageNo);
    }

    [Fact]
    public void PauseByButtonOrEscapeAndContinue()
    {
        Play.Booted();
        Play.Stage();
        Play.Do("send SceneGame OnClickPauseButton");
        Assert.Equal("GamePauseState", Play.State);
        // Pausing sets timeScale to 0 and shows PanelPause. Continuing sets it back to 1 and
        // removes the panel.
        Assert.Equal(0.0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PanelPause"));
        Play.Do("wait 1", "send SceneGame OnClickContinueButton");
        Assert.Equal("GameMainState", Play.State);
        Assert.Equal(1.0f, Time.timeScale);
        Assert.Null(GameObject.Find("PanelPause"));
        Play.Do("key Escape");
        Assert.Equal("GamePauseState", Play.State);
        Assert.True(GameSystem.Pause);
        // Escape pauses during play and does not ask to quit.
        Assert.False(Host.QuitRequested);
        Play.Do("send SceneGame OnClickTitleButton", "wait 0.1");
        Assert.Equal("SceneMenu", Application.loadedLevelName);
        Assert.Equal(0, GameSystem.ContinuationClearCount);
    }

    [Theory]
    [InlineData("OnClickResultNextButton", "level_02", "PanelTitle")]
    [InlineData("OnClickResultTitleButton", "SceneMenu", "PanelTitle")]
    [InlineData("OnClickResultShopButton", "SceneMenu", "PanelShop")]
    public void ResultButtonsLoadTheirSceneAndCountAGoldClearFromLevel1(string button, string level, string panel)
    {
        // A gold clear from index 0 counts one continuation clear, whichever result button is
        // pressed.
        ClearToResult(gold: true);
        GameData.Money = 1234;
        Play.Do("wait 3", "send SceneGame " + button, "wait 0.1");
        Assert.Equal(level, Application.loadedLevelName);
        Assert.Equal(1, GameSystem.ContinuationClearCount);
        if (level != "SceneMenu") return;
        Assert.NotNull(GameObject.Find(panel));
        // Money set on the result screen shows on the menu's coin label.
        Assert.Equal("1234", Levels.CoinLabel.text);
    }

    [Fact]
    public void AContinuationClearNeedsAStartAtLevel1AndNoClearBelowGold()
    {
        // A gold clear that began at index 1 does not count.
        ClearToResult(1, gold: true);
        Play.Do("wait 3", "send SceneGame OnClickResultTitleButton");
        Assert.Equal(0, GameSystem.ContinuationClearCount);
        ClearToResult();
        // From index 0 the first clear is not gold and the second is, so the count stays 0.
        Play.Do("wait 3", "send SceneGame OnClickResultNextButton", "wait 5.5");
        Gold();
        KillAll();
        Play.Do("wait 4.2", "send SceneGame OnClickResultNextButton");
        Assert.Equal("level_03", Application.loadedLevelName);
        Assert.Equal(0, GameSystem.ContinuationClearCount);
    }

    [Fact]
    public void TutorialGatesEachStepAndItsEndIsSaved()
    {
        Play.NewRun();
        Play.Stage();
        // Before the first tutorial step, a touch fires nothing and the weapon change is ignored.
        Play.Do("down 0 6", "up 0 6", "send SceneGame OnClickWeaponChange");
        Assert.Equal(0, GameSystem.ShootNum);
        Assert.True(Play.Robot.EnableGun);
        // After Next, one touch fires one shot and the tutorial reaches its Cartridge step.
        Play.Do("send SceneGame OnClickTutorialNext", "down 0 6", "up 0 6", "wait 2");
        Assert.Equal(1, GameSystem.ShootNum);
        Assert.Equal(GameSystem.TutorialProgressState.Cartridge, GameSystem.TutorialState);
        Play.Do("send SceneGame OnClickTutorialNext", "send SceneGame OnClickWeaponChange");
        Assert.False(Play.Robot.EnableGun);
        Assert.True(GameSystem.IsEnableTutorialBeat());
        KillAll();
        Play.Do("wait 4.2");
        // Clearing the tutorial stage saves its end and moves on to the next count-down.
        Assert.True(GameData.IsTutorialEnded);
        Assert.Equal("GameCountState", Play.State);
        Play.NewRun(keepSave: true);
        GameData.Init();
        Assert.True(GameData.IsTutorialEnded);
    }

    [Fact]
    public void OwnedConsumablesAreSpentAtTheStart()
    {
        Play.Booted();
        // Owns 1 of item 1, 2 of item 2 and 1 of item 4. Starting a stage spends one of each and
        // turns on the three flags.
        GameData.SetConsumeData(1, 1);
        GameData.SetConsumeData(2, 2);
        GameData.SetConsumeData(4, 1);
        Play.Stage();
        Assert.True(GameSystem.EnableCopinDoubler && GameSystem.EnableItemDropLevelUp && GameSystem.EnableStoppingPower);
        Assert.Equal(new[] { 0, 1, 0 }, new[] { GameData.GetConsumeData(1), GameData.GetConsumeData(2), GameData.GetConsumeData(4) });
        // Reloading spends again. Items 1 and 4 are gone and their flags drop, while item 2's last
        // unit keeps EnableItemDropLevelUp on.
        Play.Do("load level_01", "wait 0.1");
        Assert.False(GameSystem.EnableCopinDoubler || GameSystem.EnableStoppingPower);
        Assert.True(GameSystem.EnableItemDropLevelUp);
    }
}
