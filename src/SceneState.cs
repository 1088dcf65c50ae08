/// <summary>
/// ゲームシーンのステート基底
/// </summary>
public abstract class SceneState
{
    protected SceneGame mScene;

    /// <summary>
    /// シーン開始時に呼ばれる
    /// </summary>
    public virtual void StateStart(SceneGame scene)
    {
        mScene = scene;
    }

    /// <summary>
    /// ステート開始
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// ステート更新
    /// </summary>
    public virtual void StateRun()
    {
    }

    /// <summary>
    /// ステート終了
    /// </summary>
    public virtual void Exit()
    {
    }

    /// <summary>
    /// エスケープ・シーン終了時
    /// </summary>
    public virtual void Escape(SceneGame scene)
    {
    }

    /// <summary>
    /// ボタン押下 (0:武器切り替え 1:チュートリアル次へ)
    /// </summary>
    public virtual void OnClickButton(int no)
    {
    }
}
