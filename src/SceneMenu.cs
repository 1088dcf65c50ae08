using UnityEngine;

/// <summary>
/// メニューシーン
/// </summary>
public class SceneMenu : SceneBase
{
    /// <summary>
    /// 開始時の画面
    /// </summary>
    private enum STATE
    {
        TITLE,
        SHOP,
    };

    private static STATE mStartState = STATE.TITLE;

    /// <summary>
    /// 表示するコイン
    /// </summary>
    public static int coinCounter;

    public static void SetStateShop()
    {
        mStartState = STATE.SHOP;
    }

    public static void SetStateTitle()
    {
        mStartState = STATE.TITLE;
    }

    public override void SceneAwake()
    {
    }

    public override void SceneStart()
    {
        bool isTitle = (STATE.TITLE == mStartState);
        mStartState = STATE.TITLE;

        // 非表示のパネル内は探せないので先に表示する
        coinCounter = GameData.Money;
        GameObject.Find("LabelCoin").GetComponent<UILabel>().text = coinCounter.ToString();

        GameObject panelTitle = GameObject.Find("PanelTitle");
        GameObject panelShop = GameObject.Find("PanelShop");
        panelTitle.SetActive(isTitle);
        panelShop.SetActive(!isTitle);

        // タイトル表示中のみバックキー有効
        BackKey.EnableBackKey = isTitle;

        SoundManagerSingleton.Instance.PlayBgm(BgmManager.BGM.TITLE);
    }

    public override void SceneRun()
    {
    }

    /// <summary>
    /// ステージ開始ボタン(選択中のレベル)
    /// </summary>
    void OnClickStageButton()
    {
        StartPlay(false, string.Format("level_{0:D2}", GameSystem.StageNo + 1));
    }

    /// <summary>
    /// サバイバル開始ボタン
    /// </summary>
    void OnClickSurvivalButton()
    {
        StartPlay(true, "survival");
    }

    private void StartPlay(bool isSurvival, string scene)
    {
        GameSystem.IsSurvivalMode = isSurvival;
        // レベル1から始めたプレイのみ連続ゴールドクリアを数える
        GameSystem.IsStage1Start = GameSystem.IsContinuationGoldClear = (!isSurvival && 0 == GameSystem.StageNo);
        GameSystem.StageScene = scene;
        BackKey.EnableBackKey = false;
        Application.LoadLevel(scene);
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
