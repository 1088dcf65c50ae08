/*
 * Wraps the Google Mobile Ads banner and interstitial behind a lazily created singleton component.
 * Start loads a top-right banner that stays hidden until ShowBanner is called. RequestInterstitial
 * builds one interstitial and hooks its events; after a load failure or a close, the handlers
 * destroy it and request a new one, so a fresh ad keeps loading. IsOpened becomes true once any
 * interstitial opens, and nothing in this class sets it back to false.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
    static AdmobManager instance;
    public static AdmobManager Instance
    {
        // The first access creates a new GameObject holding this component and caches it; later
        // accesses return the cached one.
        get { return instance ?? (instance = new GameObject("AdmobManager").AddComponent<AdmobManager>()); }
    }

    // banner
    BannerView banner;

    // interstitial
    InterstitialAd interstitial;

    // interstitialが開かれたか
    bool isOpened;
    public bool IsOpened { get { return isOpened; } }

    void Start()
    {
        RequestBanner();
    }

    /// <summary>
    /// バナーをリクエスト
    /// </summary>
    void RequestBanner()
    {
        if ( banner == null )
        {
            banner = new BannerView( GameDefine.ADMOB_BANNER_ID, AdSize.Banner, AdPosition.TopRight );
            banner.LoadAd( CreateAdRequest() );
            // Hidden straight after loading, so the banner appears only through ShowBanner.
            banner.Hide();
        }
    }

    public void ShowBanner()
    {
        if ( banner != null )
        {
            banner.Show();
        }
    }

    public void HideBanner()
    {
        if ( banner != null )
        {
            banner.Hide();
        }
    }

    /// <summary>
    /// インタースティシャルをリクエスト
    /// </summary>
    public void RequestInterstitial()
    {
        // A new ad is built only when none exists, so repeated calls neither stack event handlers
        // nor reload.
        if ( interstitial == null )
        {
            interstitial = new InterstitialAd( GameDefine.ADMOB_INTERSTITIAL_ID );
            interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitial.AdOpened += HandleInterstitialOpened;
            interstitial.AdClosed += HandleInterstitialClosed;

            interstitial.LoadAd( CreateAdRequest() );
        }
    }

    /// <summary>
    /// インタースティシャルを表示
    /// </summary>
    public bool ShowInterstitial()
    {
        if ( interstitial != null )
        {
            // Returns false when no interstitial exists or it has not finished loading, so callers
            // can fall back.
            if ( interstitial.IsLoaded() )
            {
                interstitial.Show();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// インタースティシャル破棄
    /// </summary>
    void DestroyInterstital()
    {
        if ( interstitial != null )
        {
            interstitial.Destroy();
            // Clearing the field is what lets the following RequestInterstitial call build a new
            // ad.
            interstitial = null;
        }
    }

    /// <summary>
    /// 広告リクエスト生成
    /// </summary>
    AdRequest CreateAdRequest()
    {
        AdRequest.Builder builder = new AdRequest.Builder();

        // テストデバイス追加
        builder.AddTestDevice( "SIMULATOR" );
        foreach ( string testDevice in GameDefine.ADMOB_TEST_DEVICES )
        {
            builder.AddTestDevice( testDevice );
        }

        return builder.Build();
    }

    // ロードが失敗した時
    public void HandleInterstitialFailedToLoad( object sender, AdFailedToLoadEventArgs args )
    {
        DestroyInterstital();
        RequestInterstitial();
    }

    // 閉じられた時
    public void HandleInterstitialClosed( object sender, System.EventArgs args )
    {
        DestroyInterstital();
        RequestInterstitial();
    }

    // 開かれた時
    public void HandleInterstitialOpened( object sender, System.EventArgs args )
    {
        isOpened = true;
    }
}
