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
        GameObject panelTitle = GameObject.Find("PanelTitle");
        GameObject panelShop = GameObject.Find("PanelShop");
        panelTitle.SetActive(isTitle);
        panelShop.SetActive(!isTitle);

        // タイトル表示中のみバックキー有効
        BackKey.EnableBackKey = isTitle;

        GameObject.Find("LabelCoin").GetComponent<UILabel>().text = coinCounter.ToString();
        SoundManagerSingleton.Instance.PlayBgm(BgmManager.BGM.TITLE);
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
