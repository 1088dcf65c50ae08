/*
 * StateStart finds PanelPause and hides it; Init shows it and Exit hides it again. The lookup must
 * happen while the panel is still active, since GameObject.Find skips inactive objects.
 */
using UnityEngine;

/// <summary>
/// ポーズ中
/// </summary>
public class GamePauseState : SceneState
{
    public static readonly GamePauseState Instance = new GamePauseState();

    private GameObject mPanelPause;

    public override void StateStart(SceneGame scene)
    {
        base.StateStart(scene);
        mPanelPause = GameObject.Find("PanelPause");
        mPanelPause.SetActive(false);
    }

    public override void Init()
    {
        mPanelPause.SetActive(true);
    }

    public override void Exit()
    {
        mPanelPause.SetActive(false);
    }
}
