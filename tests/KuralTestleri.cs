/*
 * Checks the branches the features depend on, using the same Oyun base. Saved prefs must survive a
 * scene start. A purchase must be taken only when coins cover it and the item is not owned. The
 * Root clock reset on cancel applies only in the Test scene. The exit popup leaves dragging alone
 * in LevelSec. No ad is requested once ads are bought. A fruit reacts to the Player alone and only
 * once. The newer music fade wins, and popups work with no music object.
 */
using Chronos;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class KuralTestleri : Oyun
{
    [Fact]
    public void SavedSettingsSurviveTheStart()
    {
        // Prefs are set before Basla, so the Menu start must load them into the toggle, slider,
        // listener and music rather than overwrite them with defaults.
        PlayerPrefs.SetInt("sesdurum", 0);
        PlayerPrefs.SetFloat("musicVol", 0.3f);
        PlayerPrefs.SetInt("music_on", 0);
        Basla("Menu");
        Assert.False(Get<Toggle>("Toggle").isOn);
        Assert.Equal(0.3f, Get<Slider>("Slider").value);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("music_on"));
        Assert.False(Get<AudioSource>("BackgroundMusic").isPlaying);
    }

    /// <summary>
    /// Cases: item 2 costs 2000, so 2000 coins buy it and 1999 do not. The map at item 13 costs 200
    /// (1000 to 800). Item 18 changes nothing.
    /// </summary>
    [Theory]
    [InlineData(2, 2000, "araba2", 0, 0, 1)] // coins just cover the price
    [InlineData(2, 1999, "araba2", 0, 1999, 0)] // too few coins
    [InlineData(3, 10000, "araba3", 1, 10000, 1)] // already owned
    [InlineData(13, 1000, "harita5", 0, 800, 1)] // a map: 13 is harita5
    [InlineData(18, 10000, "harita9", 0, 10000, 0)] // outside 2 to 17
    public void BuyTakesThePriceOnlyWhenCoveredAndNotOwned(int item, int coins, string key, int owned, int coinsAfter, int ownedAfter)
    {
        PlayerPrefs.SetInt("toplampara", coins);
        PlayerPrefs.SetInt(key, owned);
        Basla("Menu");
        Do("Kodlar.OpenPopup " + item, "BuyPopup(Clone).BuyButton", "wait 0.5");
        Assert.Equal(coinsAfter, PlayerPrefs.GetInt("toplampara"));
        Assert.Equal(ownedAfter, PlayerPrefs.GetInt(key));
        // A confirmation popup appears at 0.5 s in every case, even when nothing was bought.
        Assert.Null(Find("BuyPopup(Clone)"));
        Assert.NotNull(Find("OnayPopup(Clone)"));
    }

    [Fact]
    public void CancelSetsTheRootClockBackOnlyInTest()
    {
        // In Menu, cancelling leaves the Root clock at 0.3; only in the Test scene does Close set
        // it back to 1.
        Do("Timekeeper.localTimeScale=0.3", "Kodlar.OpenPopup 2", "BuyPopup(Clone).Close");
        Assert.Equal(0.3f, Timekeeper.instance.Clock("Root").localTimeScale);
        Basla("Test");
        Do("Timekeeper.localTimeScale=0.3", "Kodlar.OpenPopup 2", "BuyPopup(Clone).Close");
        Assert.Equal(1f, Timekeeper.instance.Clock("Root").localTimeScale);
    }

    [Fact]
    public void ExitPopupLeavesTheSliderAloneInLevelSec()
    {
        Basla("LevelSec");
        Do("ExitButton.OpenPopup");
        // Dragging stays enabled while the exit popup is open in LevelSec.
        Assert.True(Get<MadDragStopDraggable>("Draggable").enabled);
        Do("ExitPopup(Clone).Close", "wait 0.5");
        Assert.Null(Find("ExitPopup(Clone)"));
    }

    [Fact]
    public void NoAdIsRequestedWhenAdsWereBoughtNorShownUnrequested()
    {
        // With buyreklam set, no ad is requested at start and none is shown. The counter still
        // resets from 1 to 0.
        PlayerPrefs.SetInt("adsay", 1);
        PlayerPrefs.SetInt("buyreklam", 1);
        Basla("Menu");
        Do("wait 0.2");
        Assert.False(Get<tamekranreklam>("Main Camera").loaded);
        Do("Main Camera.admobreklam", "wait 0.6");
        Assert.Empty(Debug.lines);
        Assert.Equal(0, PlayerPrefs.GetInt("adsay"));
    }

    [Fact]
    public void FruitTakesOnlyThePlayerAndOnlyOnce()
    {
        // A collider not named Player triggers neither sound nor effect.
        new GameObject("Kaya").AddComponent<Collider2D>();
        Do("Meyve.OnTriggerEnter2D Kaya");
        Assert.False(Get<AudioSource>("Meyve").isPlaying);
        Assert.Null(Find("Effect(Clone)"));
        // Two Player contacts must yield one effect.
        Do("Meyve.OnTriggerEnter2D Player", "Meyve.OnTriggerEnter2D Player", "wait 3");
        Assert.Single(Engine.Objects(), g => g.name == "Effect(Clone)");
    }

    [Fact]
    public void TheNewerFadeWinsAndPopupsNeedNoMusic()
    {
        // FadeIn, started 0.2 s into a FadeOut, must end at full volume.
        Do("BackgroundMusic.FadeOut", "wait 0.2", "BackgroundMusic.FadeIn", "wait 1");
        Assert.Equal(1f, Get<AudioSource>("BackgroundMusic").volume);
        // With the music object destroyed, opening and closing a popup must still finish without
        // an exception.
        Object.Destroy(Find("BackgroundMusic"));
        Do("ExitButton.OpenPopup", "ExitPopup(Clone).Close", "wait 0.5");
        Assert.Null(Find("ExitPopup(Clone)"));
    }
}
