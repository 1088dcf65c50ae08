/*
 * Init ends play, flags game over and breaks the gold-clear streak, then StateRun moves to
 * GameResultState after 3 seconds of frame time. Because the wait uses Time.deltaTime, it stops
 * while the game is paused.
 */
using UnityEngine;

/// <summary>
/// ゲームオーバー
/// </summary>
public class GameGameOverState : SceneState
{
    public static readonly GameGameOverState Instance = new GameGameOverState();

    private const float WAIT_TIME = 3.0f;
    private float mWait;

    public override void Init()
    {
        // プレイ終了、連続ゴールドクリアも途切れる
        GameSystem.GameStart = false;
        GameSystem.IsGameOver = true;
        GameSystem.IsContinuationGoldClear = false;
        mWait = WAIT_TIME;
    }

    public override void StateRun()
    {
        mWait -= Time.deltaTime;
        if (mWait <= 0.0f)
        {
            mScene.ChangeState(GameResultState.Instance);
        }
    }
}
