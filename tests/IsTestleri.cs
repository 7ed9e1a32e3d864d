/*
 * Each test drives the game through the Oyun base, which starts it in the Menu scene with empty
 * PlayerPrefs. Tests send command strings through Do: "Object.Method", "Component.field=value" or
 * "wait seconds". They then check PlayerPrefs keys, component flags and Debug.lines, where scene
 * loads, quitting and opened URLs appear as text lines. Basla restarts a scene mid-test on the
 * prefs saved so far. Waits let scene time pass, so an assert placed between two waits pins when a
 * delayed step happens.
 */
using Chronos;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the game does (the banner's is in MainAdTestleri).
/// </summary>
public class IsTestleri : Oyun
{
    [Fact]
    public void SoundSettings()
    {
        // On a first run with empty prefs, sound starts on and the music volume starts at full.
        Assert.Equal(1, PlayerPrefs.GetInt("sesdurum"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("musicVol"));
        Do("Toggle.isOn=false", "Butonlar.volumetoogle");
        Assert.Equal(0, PlayerPrefs.GetInt("sesdurum"));
        Assert.Equal(0f, AudioListener.volume);
        // Moving the slider is expected to turn sound back on as well: the toggle, switched off
        // just above, reads on again, and the listener follows the slider's 0.4.
        Do("Slider.value=0.4", "Butonlar.volumecontrol");
        Assert.True(Get<Toggle>("Toggle").isOn);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("musicVol"));
        Assert.Equal(0.4f, AudioListener.volume);
        // Calling volumetoogle with no value still brings sesdurum back to 1 after the slider
        // step.
        Do("Butonlar.volumetoogle");
        Assert.Equal(1, PlayerPrefs.GetInt("sesdurum"));
    }

    [Fact]
    public void PauseAndResume()
    {
        Butonlar butonlar = Get<Butonlar>("Butonlar");
        Do("Butonlar.pausebutton");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(butonlar.MainCanvas.enabled);
        Assert.True(butonlar.PauseCanvas.enabled);
        // dokunma is set while paused and cleared by resume, alongside the time scale and canvas
        // swaps.
        Assert.True(butonlar.dokunma);
        Do("Butonlar.resumebutton");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(butonlar.MainCanvas.enabled);
        Assert.False(butonlar.PauseCanvas.enabled);
        Assert.False(butonlar.dokunma);
    }

    [Fact]
    public void SettingsScreens()
    {
        Butonlar butonlar = Get<Butonlar>("Butonlar");
        // The settings screen opened from pause returns to the pause canvas.
        Do("Butonlar.pausebutton", "Butonlar.settingbutton");
        Assert.True(butonlar.SettingCanvas.enabled);
        Assert.False(butonlar.PauseCanvas.enabled);
        Do("Butonlar.settingback");
        Assert.False(butonlar.SettingCanvas.enabled);
        Assert.True(butonlar.PauseCanvas.enabled);
        // The same screen opened from the main screen returns with neither settings nor pause
        // showing.
        Do("Butonlar.resumebutton", "Butonlar.MainSettingButon");
        Assert.True(butonlar.SettingCanvas.enabled);
        Do("Butonlar.MainSettingBack");
        Assert.False(butonlar.SettingCanvas.enabled);
        Assert.False(butonlar.PauseCanvas.enabled);
    }

    [Fact]
    public void WinAndLoseScreens()
    {
        Butonlar butonlar = Get<Butonlar>("Butonlar");
        Do("Butonlar.winbutton");
        Assert.False(butonlar.MainCanvas.enabled);
        Assert.True(butonlar.WinCanvas.enabled);
        Do("Butonlar.losbutton");
        Assert.True(butonlar.LoseCanvas.enabled);
    }

    [Fact]
    public void ChangingSceneAndQuitting()
    {
        Assert.Null(Get<Butonlar>("Butonlar").joystick);
        // In the Menu scene joystick is unset. A reset from pause must restore the time scale to 1
        // as well as reload the level.
        Do("Butonlar.startgame", "Butonlar.pausebutton", "Butonlar.resetgame");
        Assert.Equal(1f, Time.timeScale);
        Do("Butonlar.pausebutton", "Butonlar.NextButon", "Butonlar.pausebutton", "Butonlar.backtomain", "Butonlar.exitgame");
        Assert.Equal(1f, Time.timeScale);
        // startgame, resetgame and NextButon each log a load of level 1; backtomain loads level 0,
        // then exitgame quits, in call order.
        Assert.Equal(new[] { "LoadLevel 1", "LoadLevel 1", "LoadLevel 1", "LoadLevel 0", "Quit" }, Debug.lines);
        Basla("Level1");
        // Only in Level1 is the joystick field bound to the scene's stick object.
        Assert.Same(Find("CF-Stick-And-4-Buttons"), Get<Butonlar>("Butonlar").joystick);
    }

    [Fact]
    public void StoreLinks()
    {
        Do("Butonlar.RateButton", "Rate.OylamaButton", "Butonlar.OthersButton");
        Assert.StartsWith("OpenURL market://details?id=", Debug.lines[0]);
        // The rate button and the rating popup's vote button open the same store page; the second
        // line must equal the first.
        Assert.Equal(Debug.lines[1], Debug.lines[0]);
        Assert.StartsWith("OpenURL market://search?q=", Debug.lines[2]);
    }

    [Fact]
    public void FirstRunDefaultsAndMusic()
    {
        Assert.Equal(1, PlayerPrefs.GetInt("music_on"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound_on"));
        Assert.True(Get<AudioSource>("BackgroundMusic").isPlaying);
    }

    [Fact]
    public void BuyingAVehicle()
    {
        // Coins are saved before restarting Menu so the shop reads them at start. With 5000 coins,
        // buying item 2 leaves 3000, a price of 2000.
        PlayerPrefs.SetInt("toplampara", 5000);
        Basla("Menu");
        Do("Kodlar.OpenPopup 2");
        Assert.NotNull(Find("PopupBackground"));
        // Dragging the level slider is off while any popup is open.
        Assert.False(Get<MadDragStopDraggable>("Draggable").enabled);
        Do("BuyPopup(Clone).BuyButton");
        Assert.Equal(3000, PlayerPrefs.GetInt("toplampara"));
        Assert.Equal(1, PlayerPrefs.GetInt("araba2"));
        Assert.Equal("3000", Get<Text>("InfoText").text);
        // The old lock is still shown right after buying and is gone by 0.5 s; the next vehicle's
        // lock stays.
        Assert.NotNull(Find("Kilit araba2"));
        Do("wait 0.5");
        Assert.Null(Find("BuyPopup(Clone)"));
        Assert.Null(Find("PopupBackground"));
        Assert.Null(Find("Kilit araba2"));
        Assert.NotNull(Find("Kilit araba3"));
        // Timeline after the buy: the confirmation popup exists at 3.4 s and is gone by 3.6 s,
        // when dragging is allowed again.
        Do("wait 2.9");
        Assert.NotNull(Find("OnayPopup(Clone)"));
        Assert.False(Get<MadDragStopDraggable>("Draggable").enabled);
        Do("wait 0.2");
        Assert.Null(Find("OnayPopup(Clone)"));
        Assert.True(Get<MadDragStopDraggable>("Draggable").enabled);
    }

    [Fact]
    public void CancellingAPurchase()
    {
        Do("Kodlar.OpenPopup 4", "BuyPopup(Clone).Close");
        // Close first plays the animator's Close state; the popup and its background are removed
        // only after 0.5 s, and no confirmation follows a cancel.
        Assert.Equal("Close", Get<Animator>("BuyPopup(Clone)").state);
        Do("wait 0.5");
        Assert.Null(Find("BuyPopup(Clone)"));
        Assert.Null(Find("PopupBackground"));
        Assert.Null(Find("OnayPopup(Clone)"));
        Assert.True(Get<MadDragStopDraggable>("Draggable").enabled);
    }

    [Fact]
    public void ExitPopup()
    {
        Do("ExitButton.OpenPopup");
        Assert.NotNull(Find("ExitPopup(Clone)"));
        Assert.NotNull(Find("PopupBackground"));
        Assert.False(Get<MadDragStopDraggable>("Draggable").enabled);
        // exitgame logs a quit, but the popup stays until Close and its 0.5 s animation end.
        Do("ExitPopup(Clone).exitgame", "ExitPopup(Clone).Close", "wait 0.5");
        Assert.Equal(new[] { "Quit" }, Debug.lines);
        Assert.Null(Find("ExitPopup(Clone)"));
        Assert.Null(Find("PopupBackground"));
        Assert.True(Get<MadDragStopDraggable>("Draggable").enabled);
    }

    [Fact]
    public void FruitPickup()
    {
        // The fruit is placed at x = 3 so the spawned effect's position can be checked against it.
        Find("Meyve").transform.position = new Vector3(3, 4, 0);
        Do("Meyve.OnTriggerEnter2D Player");
        Assert.True(Get<AudioSource>("Meyve").isPlaying);
        Assert.Equal(3f, Find("Effect(Clone)").transform.position.x);
        Assert.False(Get<Animator>("Jell").enabled);
        // A pickup swaps animators, turning Jell off and Meyve1 on.
        Assert.True(Get<Animator>("Meyve1").enabled);
        Do("wait 0.5");
        Assert.Equal(-6, Get<SpriteRenderer>("Meyve").sortingOrder);
        // The fruit is still present at 2.9 s after pickup and destroyed by 3.0 s.
        Do("wait 2.4");
        Assert.NotNull(Find("Meyve"));
        Do("wait 0.1");
        Assert.Null(Find("Meyve"));
    }

    [Fact]
    public void MusicUnderPopups()
    {
        Do("ExitButton.OpenPopup", "wait 0.5");
        // Music fades to 0 while a popup is open and back to 1 within a second of closing it.
        Assert.Equal(0f, Get<AudioSource>("BackgroundMusic").volume);
        Do("ExitPopup(Clone).Close", "wait 1");
        Assert.Equal(1f, Get<AudioSource>("BackgroundMusic").volume);
    }

    [Fact]
    public void FullScreenAdEveryOtherNewGame()
    {
        // The first admobreklam only counts: adsay goes 0 to 1 and nothing is shown.
        Do("Main Camera.admobreklam", "wait 0.6");
        Assert.Equal(1, PlayerPrefs.GetInt("adsay"));
        Assert.Empty(Debug.lines);
        // Restarting Menu with adsay at 1 requests an ad within 0.2 s. The next admobreklam shows
        // it and resets the count, so every second call shows one.
        Basla("Menu");
        Do("wait 0.2");
        Assert.True(Get<tamekranreklam>("Main Camera").loaded);
        Do("Main Camera.admobreklam", "wait 0.6");
        Assert.Equal(new[] { "ShowInterstitial" }, Debug.lines);
        Assert.Equal(0, PlayerPrefs.GetInt("adsay"));
    }

    [Fact]
    public void SortingLayer()
    {
        Renderer renderer = Get<Renderer>("OrderLayer");
        Assert.Equal("Front", renderer.sortingLayerName);
        Assert.Equal(5, renderer.sortingOrder);
    }

    [Fact]
    public void LevelPopupWithStars()
    {
        Do("LevelButton.OpenPopup");
        Assert.NotNull(Find("LevelPopup(Clone)"));
        Assert.NotNull(Find("Star2"));
        Assert.Null(Find("Star3"));
    }

    [Fact]
    public void RatingPrompt()
    {
        // With oy at 9, the first call shows no prompt and the second opens the rating popup,
        // leaving oy at 1.
        PlayerPrefs.SetInt("oy", 9);
        Do("Rate.levelbittirate");
        Assert.Null(Find("RatePopup(Clone)"));
        Do("Rate.levelbittirate");
        Assert.NotNull(Find("RatePopup(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("oy"));
        Do("Rate.OylamaButton", "Rate.levelbittirate");
        // After voting, oy ends at -199 and the store page was opened.
        Assert.Equal(-199, PlayerPrefs.GetInt("oy"));
        Assert.StartsWith("OpenURL market://details?id=", Debug.lines[0]);
    }
}
