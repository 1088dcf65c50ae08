/// <summary>
/// ステージクリア
/// </summary>
public class GameStageClearState : SceneState
{
    public static readonly GameStageClearState Instance = new GameStageClearState();

    /// <summary>
    /// Runs once on entering: stops play, saves the stage record, may end the gold streak and then
    /// starts ChangeResultState on the scene.
    /// </summary>
    public override void Init()
    {
        GameSystem.GameStart = false;

        // 記録
        int cqbRating = GameSystem.BeatNum > 0 ? GameSystem.BeatHitNum * 100 / GameSystem.BeatNum : 0;
        // cqbRating is BeatHitNum per BeatNum in percent, 0 with no beats; 3 of 4 gives 75. The
        // record is saved before the rank check.
        GameData.UpdateStageScore(GameSystem.StageNo, GameSystem.GameElapsedTime, GameSystem.HealthRating, GameSystem.AccuracyRating, cqbRating, GameSystem.BeatHitNum);
        GameData.Save();

        // ゴールド未満で連続ゴールドクリアは途切れる
        if (GameData.CalcStageRank(GameSystem.GameElapsedTime, GameSystem.HealthRating, GameSystem.AccuracyRating, GameSystem.BeatHitNum) < 3)
        {
            GameSystem.IsContinuationGoldClear = false;
        }

        mScene.StartCoroutine("ChangeResultState");
    }
}
