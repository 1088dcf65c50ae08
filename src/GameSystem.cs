/*
 * Holds static state shared across scenes: stage choice, tutorial progress, game flags, consumable
 * effects and the counters of one play. InitData sets the startup values and ResetData clears the
 * per-play counters. PlayGame and PauseGame switch both the Pause flag and Time.timeScale, which
 * also halts timers driven by Time.deltaTime. HealthRating and AccuracyRating derive the
 * percentages used in the stage record.
 */
using UnityEngine;

/// <summary>
/// ゲームシステム(シーンをまたいで使う値)
/// </summary>
public static class GameSystem
{
    /// <summary>
    /// チュートリアルの進行状態
    /// </summary>
    public enum TutorialProgressState
    {
        /// <summary>
        /// The order matters because the checks below use &gt;=; at Beat, the shoot, weapon-change
        /// and beat checks are all true.
        /// </summary>
        Start,
        Shoot,
        Cartridge,
        WeaponChange,
        Beat,
        End,
    };

    public const int FPS = 30;

    // ステージ
    public static int StageNo;
    public static string StageScene;
    public static bool IsSurvivalMode;
    public static bool IsTutorial;
    public static TutorialProgressState TutorialState;

    // ゲーム状態
    public static bool GameStart;
    public static bool Pause;
    public static bool IsGameOver;
    public static bool IsDirectJumpShop;
    public static bool IsStage1Start;
    public static bool IsContinuationGoldClear;
    public static int ContinuationClearCount;

    // 消耗品の効果
    public static bool EnableCopinDoubler;
    public static bool EnableItemDropLevelUp;
    public static bool EnableStoppingPower;

    // 1プレイの記録
    public static int ShootNum;
    public static int ShootHitNum;
    public static int BeatNum;
    public static int BeatHitNum;
    public static int Kills;
    public static int EnemyNum;
    public static int KillCountNotUseGun;
    public static bool IsUseGun;
    public static float GameElapsedTime;

    /// <summary>
    /// 起動時の初期化
    /// </summary>
    public static void InitData()
    {
        StageNo = 0;
        // Starts on level_01, one of the level names Levels registers.
        StageScene = "level_01";
        IsTutorial = !GameData.IsTutorialEnded;
        ContinuationClearCount = 0;
        ResetTutorialData();
    }

    /// <summary>
    /// ステート開始時の初期化(1プレイの記録)
    /// </summary>
    public static void ResetData()
    {
        GameStart = false;
        IsGameOver = false;
        ShootNum = 0;
        ShootHitNum = 0;
        BeatNum = 0;
        BeatHitNum = 0;
        Kills = 0;
        // Enemy decrements this on each kill.
        EnemyNum = 0;
        KillCountNotUseGun = 0;
        IsUseGun = false;
        GameElapsedTime = 0.0f;
    }

    public static void PlayGame()
    {
        Pause = false;
        Time.timeScale = 1.0f;
    }

    public static void PauseGame()
    {
        Pause = true;
        Time.timeScale = 0.0f;
    }

    public static void ResetTutorialData()
    {
        TutorialState = TutorialProgressState.Start;
    }

    public static bool IsEnableTutorialShoot()
    {
        return TutorialState >= TutorialProgressState.Shoot;
    }

    public static bool IsEnableTutorialWeaponCahnge()
    {
        return TutorialState >= TutorialProgressState.WeaponChange;
    }

    public static bool IsEnableTutorialBeat()
    {
        return TutorialState >= TutorialProgressState.Beat;
    }

    /// <summary>
    /// 耐久率(%)
    /// </summary>
    public static int HealthRating
    {
        get
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (null == player)
            {
                return 0;
            }
            // Truncated to an int: an HP rate of 0.456 gives 45.
            return (int)(player.GetComponent<Vitality>().CurrentHPRate * 100);
        }
    }

    /// <summary>
    /// 命中率(%)
    /// </summary>
    public static int AccuracyRating
    {
        // Integer division truncates: 7 hits from 9 shots gives 77.
        get { return ShootNum > 0 ? ShootHitNum * 100 / ShootNum : 0; }
    }
}
