/*
 * Runs play. StateStart caches the Player's RobotController, Init flags play as running, and each
 * StateRun adds frame time and checks how play ends. Outside survival mode a cleared scene starts
 * the ChangeStageClearState coroutine once, with mClearing stopping all later timing and checks;
 * otherwise a dead robot moves to GameGameOverState. Button 0 switches between gun and knuckle,
 * and button 1 advances the tutorial.
 */
using UnityEngine;

/// <summary>
/// ゲーム中
/// </summary>
public class GameMainState : SceneState
{
    public static readonly GameMainState Instance = new GameMainState();

    private RobotController mRobotController;
    private bool mClearing;

    public override void StateStart(SceneGame scene)
    {
        base.StateStart(scene);
        // Needs an object tagged Player to exist when StateStart runs.
        mRobotController = GameObject.FindGameObjectWithTag("Player").GetComponent<RobotController>();
        mClearing = false;
    }

    public override void Init()
    {
        GameSystem.GameStart = true;
        GameSystem.IsGameOver = false;
    }

    public override void StateRun()
    {
        if (mClearing)
        {
            return;
        }

        GameSystem.GameElapsedTime += Time.deltaTime;

        // サバイバルはクリアなし
        if (!GameSystem.IsSurvivalMode && mScene.Clear)
        {
            mClearing = true;
            mScene.StartCoroutine("ChangeStageClearState");
        }
        else if (mRobotController.GetComponent<Vitality>().Dead)
        {
            mScene.ChangeState(GameGameOverState.Instance);
        }
    }

    public override void OnClickButton(int no)
    {
        if (0 == no)
        {
            // 武器切り替え
            mRobotController.EnableGun = !mRobotController.EnableGun;
            if (GameSystem.TutorialState == GameSystem.TutorialProgressState.WeaponChange)
            {
                GameSystem.TutorialState = GameSystem.TutorialProgressState.Beat;
            }
        }
        else if (1 == no && GameSystem.TutorialState < GameSystem.TutorialProgressState.End)
        {
            // チュートリアルを進める
            GameSystem.TutorialState++;
        }
    }
}
