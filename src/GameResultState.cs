/*
 * Shows PanelResult and plays the result music on entering, and hides the panel on leaving;
 * StateStart must find the panel while it is active and hides it right away.
 */
using UnityEngine;

/// <summary>
/// リザルト
/// </summary>
public class GameResultState : SceneState
{
    public static readonly GameResultState Instance = new GameResultState();

    private GameObject mPanelResult;

    public override void StateStart(SceneGame scene)
    {
        base.StateStart(scene);
        mPanelResult = GameObject.Find("PanelResult");
        mPanelResult.SetActive(false);
    }

    public override void Init()
    {
        mPanelResult.SetActive(true);
        SoundManagerSingleton.Instance.PlayBgm(BgmManager.BGM.RESULT);
    }

    public override void Exit()
    {
        mPanelResult.SetActive(false);
    }
}
