/*
 * Counts down 3 seconds, set by Init, by subtracting frame time in StateRun, with no counting
 * while the scene fades, then switches to GameMainState.
 */
using UnityEngine;

/// <summary>
/// カウントダウン
/// </summary>
public class GameCountState : SceneState
{
    public static readonly GameCountState Instance = new GameCountState();

    private const float COUNT_TIME = 3.0f;
    private float mCount;

    public override void Init()
    {
        mCount = COUNT_TIME;
    }

    public override void StateRun()
    {
        // フェードイン中は数えない
        if (mScene.IsFading)
        {
            return;
        }

        mCount -= Time.deltaTime;
        if (mCount <= 0.0f)
        {
            mScene.ChangeState(GameMainState.Instance);
        }
    }
}
