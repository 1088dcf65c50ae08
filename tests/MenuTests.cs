/*
 * Drives the menu scene with the string commands the UI would send, through Play.Do, and checks
 * the effects on GameData, the sound manager, the back key and the ad manager. Each test starts
 * from Menu(), which gives a cleared save and a loaded SceneMenu. Persistence checks start a
 * second run with the save kept and load the scene again. Ad checks read the manager's private
 * banner and interstitial fields through Play.Field.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The menu's buttons as the UI sends them, sounds, back key and ads.
public class MenuTests
{
    static void Menu()
    {
        // Clears the save and waits 0.1 s after loading, before any input is sent.
        Play.NewRun();
        Play.Do("load SceneMenu", "wait 0.1");
    }

    [Fact]
    public void EquipButtonsEquipOnlyPurchasedItemsAndTheStageLoadsThem()
    {
        Menu();
        // Nothing is owned yet, so all three clicks leave the equipment at 0.
        Play.Do("send Button_Machine1 OnClick", "send Button_WeaponL2 OnClick", "send Button_WeaponR4 OnClick");
        Assert.Equal(new[] { 0, 0, 0 }, new[] { GameData.GetEquipmentMachine(), GameData.GetEquipmentWeaponL(), GameData.GetEquipmentWeaponR() });
        // Marking the items owned through the data setters lets the same clicks take effect.
        GameData.SetMachineData(1, 1);
        GameData.SetWeaponLData(2, 1);
        GameData.SetWeaponRData(4, 1);
        Play.Do("send Button_Machine1 OnClick", "send Button_WeaponL2 OnClick", "send Button_WeaponR4 OnClick");
        Assert.Equal(new[] { 1, 2, 4 }, new[] { GameData.GetEquipmentMachine(), GameData.GetEquipmentWeaponL(), GameData.GetEquipmentWeaponR() });
        // The right weapon choice is already in PlayerPrefs under equipment_weapon_r, without any
        // Save call.
        Assert.Equal(4, PlayerPrefs.GetInt("equipment_weapon_r", 0));
        // The stage builds the robot from the equipment. Machine 1 gives Player00, left weapon 2
        // gives a Shotgun, and right weapon 4 gives a Saw.
        Play.Do("load level_01", "wait 0.1");
        Assert.Equal("Player00", Play.Robot.name);
        Assert.IsType<Shotgun>(Play.Robot.gun);
        Assert.IsType<Saw>(Play.Robot.knuckle);
    }

    [Fact]
    public void SelectingALevelNeedsItUnlockedAndMovesTheCursor()
    {
        Menu();
        // Level 1 is locked on a fresh save, so the label stays empty and the stage number stays
        // 0.
        Play.Do("send Button_Level1 OnSelect true");
        Assert.Null(GameObject.Find("LabelSelectedLevel").GetComponent<UILabel>().text);
        Assert.Equal(0, GameSystem.StageNo);
        // A rank on stage 0 unlocks level 1. Its label shows "02", and since it has no rank yet,
        // the medal is hidden.
        GameData.SetStageRank(0, 1);
        Play.Do("send Button_Level1 OnSelect true");
        Assert.Equal("02", GameObject.Find("LabelSelectedLevel").GetComponent<UILabel>().text);
        Assert.False(GameObject.Find("SpriteRanking").GetComponent<UISprite>().enabled);
        Assert.Equal(1, GameSystem.StageNo);
        // The selected button's label is fully opaque, while the other button fades to 0.75 alpha.
        Play.Do("send Button_Level1 OnSelect true");
        Assert.Equal(1.0f, GameObject.Find("Button_Level1").transform.GetComponentsInChildren<UILabel>()[0].color.a);
        Assert.Equal(0.75f, GameObject.Find("Button_Level0").transform.GetComponentsInChildren<UILabel>()[0].color.a);
    }

    [Theory]
    [InlineData(1, "ranking_bronze")]
    [InlineData(2, "ranking_silver")]
    [InlineData(3, "ranking_gold")]
    public void SelectedLevelShowsItsMedal(int rank, string medal)
    {
        Menu();
        // Ranks 1, 2 and 3 on stage 0 map to the bronze, silver and gold sprite names.
        GameData.SetStageRank(0, rank);
        Play.Do("send Button_Level0 OnSelect true");
        UISprite sprite = GameObject.Find("SpriteRanking").GetComponent<UISprite>();
        Assert.True(sprite.enabled);
        Assert.Equal(medal, sprite.spriteName);
    }

    [Fact]
    public void MusicLoopsStopsAndItsVolumeIsKept()
    {
        Menu();
        // Source 0 carries the music and source 1 the effects, as the volume check below shows.
        AudioSource[] sources = SoundManagerSingleton.Instance.gameObject.GetComponents<AudioSource>();
        Assert.Equal("Sounds/Bgm/BgmTitle", sources[0].clip.name);
        BgmManager bgm = SoundManagerSingleton.Instance.GetComponent<BgmManager>();
        AudioClip clip = new AudioClip();
        // Passing false turns looping off on the music source.
        bgm.Play(clip, false);
        Assert.Same(clip, sources[0].clip);
        Assert.False(sources[0].loop);
        bgm.Stop();
        Assert.False(sources[0].isPlaying);
        SoundManagerSingleton.Instance.SetBgmVolume(0.25f);
        SoundManagerSingleton.Instance.SetSeVolume(0.5f);
        SoundManagerSingleton.Instance.PlaySe(clip);
        // Effects go out through Host, which records the last clip played.
        Assert.Same(clip, Host.LastSound);
        Assert.Equal(new[] { 0.25f, 0.5f }, new[] { sources[0].volume, sources[1].volume });

        // Both volumes come back after the reload, so the volume setters store them.
        Play.NewRun(keepSave: true);
        Play.Do("load SceneMenu", "wait 0.1");
        sources = SoundManagerSingleton.Instance.gameObject.GetComponents<AudioSource>();
        Assert.Equal(new[] { 0.25f, 0.5f }, new[] { sources[0].volume, sources[1].volume });
    }

    [Fact]
    public void BackKeyOnTheTitleShowsTheInterstitialThenQuits()
    {
        Menu();
        Assert.True(BackKey.EnableBackKey);
        // On the title, Escape clears the billing binding, opens the interstitial, and requests
        // the quit after 0.1 s.
        Play.Do("key Escape");
        Assert.False(GoogleIAB.bound);
        Assert.True(AdmobManager.Instance.IsOpened);
        Play.Do("wait 0.1");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TheShopOpensOnceWithTheBackKeyOffThenTheTitleShowsTheMoneyAndQuitsWithoutAnAd()
    {
        // Booted marks the tutorial as ended. On the first load the menu opens the requested shop,
        // the back key is off, and Escape does not quit.
        Play.Booted();
        GameData.Money = 1234;
        SceneMenu.SetStateShop();
        Play.Do("load SceneMenu", "wait 0.1", "key Escape");
        Assert.False(BackKey.EnableBackKey);
        Assert.False(Host.QuitRequested);
        // A second load returns to the title and shows the 1234 coins.
        Play.Do("load SceneMenu", "wait 0.1");
        Assert.NotNull(GameObject.Find("PanelTitle"));
        Assert.Equal("1234", Levels.CoinLabel.text);
        // With the interstitial destroyed, Escape quits at once and no ad is opened.
        Play.Field<InterstitialAd>(AdmobManager.Instance, "interstitial").Destroy();
        Play.Do("key Escape");
        Assert.True(Host.QuitRequested);
        Assert.False(AdmobManager.Instance.IsOpened);
    }

    [Fact]
    public void BannerShowsAndHidesAndTheInterstitialIsRequestedAgain()
    {
        Menu();
        BannerView banner = Play.Field<BannerView>(AdmobManager.Instance, "banner");
        // After the menu loads, the banner is loaded but hidden until ShowBanner is called.
        Assert.True(banner.loaded);
        Assert.False(banner.shown);
        AdmobManager.Instance.ShowBanner();
        Assert.True(banner.shown);
        AdmobManager.Instance.HideBanner();
        Assert.False(banner.shown);
        InterstitialAd ad = Play.Field<InterstitialAd>(AdmobManager.Instance, "interstitial");
        // A failed load replaces the interstitial with a new, loaded one. Closing that one
        // replaces it again.
        ad.FailLoad();
        InterstitialAd again = Play.Field<InterstitialAd>(AdmobManager.Instance, "interstitial");
        Assert.NotSame(ad, again);
        Assert.True(again.IsLoaded());
        again.Close();
        Assert.NotSame(again, Play.Field<InterstitialAd>(AdmobManager.Instance, "interstitial"));
    }
}
