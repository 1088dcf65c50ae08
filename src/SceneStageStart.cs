/*
 * Starts a stage: destroys the assigned camera and light, resets game data, loads SceneGame
 * additively on top, then removes this component.
 */
using UnityEngine;

public class SceneStageStart : SceneBase
{
  [SerializeField] private GameObject camera;
  [SerializeField] private GameObject light;

  public override void SceneAwake()
  {
    if (null != camera)
    {
      Destroy(camera);
    }
    if (null != light)
    {
      Destroy(light);
    }

    //初期化
    GameSystem.ResetData ();

    Application.LoadLevelAdditive("SceneGame");
    Destroy(this);
  }
  public override void SceneStart()
  {
  }
  public override void SceneRun()
  {
  }
  
  public override void ChangeState(SceneState state)
  {
  }
  
  public override void BackPrevState()
  {
  }

  public override void OnEscape()
  {
  }
}
