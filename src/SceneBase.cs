using UnityEngine;

/// <summary>
/// メニューシーンの基底
/// </summary>
public abstract class SceneBase : MonoBehaviour
{
    /// <summary>
    /// ステート管理
    /// </summary>
    public static StateManager mState = new StateManager();

    private void Awake()
    {
        Time.timeScale = 1.0f;

        Application.targetFrameRate = GameSystem.FPS;

        if (!GameData.Boot)
        {
            GameData.Init();
            GameSystem.InitData();

            SoundManagerSingleton.Instance.SetBgmVolume(GameData.BgmVolume);
            SoundManagerSingleton.Instance.SetSeVolume(GameData.SeVolume);
        }

        SceneAwake();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Start()
    {
        Resources.UnloadUnusedAssets();
        SceneStart();
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        UpdateSystem();
        SceneRun();       

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnEscape();
        }
    }

    /// <summary>
    /// システム更新
    /// </summary>
    public virtual void UpdateSystem()
    {
    }

    /// <summary>
    /// シーン起動時に呼ばれる
    /// </summary>
    public abstract void SceneAwake();

    /// <summary>
    /// シーン初期化時に呼ばれる
    /// </summary>
    public abstract void SceneStart();

    /// <summary>
    /// シーン更新時に呼ばれる
    /// </summary>
    public abstract void SceneRun();

    /// <summary>
    /// ステート切り替え
    /// </summary>
    public abstract void ChangeState(SceneState state);

    /// <summary>
    /// ステート切り戻し
    /// </summary>
    public abstract void BackPrevState();

    /// <summary>
    /// エスケープキーが押されたら呼ばれる
    /// </summary>
    public abstract void OnEscape();

    public static void Message(string message)
    {
    }
}
