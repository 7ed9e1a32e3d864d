// The start: does the engine's part. It builds the game's scene, runs the first frame, then reads one
// command a line from standard input and runs a frame after each click (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Chronos;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sahne keeps no scene state of its own. The scene lives in the static Engine, so Kur must build
/// it before Komut can find any object by name.
/// </summary>
public static class Sahne
{
    // Game time of one frame.
    public const float Adim = 0.05f;

    public static void Main(string[] args)
    {
        // With no argument the level name is "Menu". It only sets Application.loadedLevelName
        // before the objects are built.
        Kur(args.Length > 0 ? args[0] : "Menu");
        for (string satir; (satir = Console.ReadLine()) != null;)
        {
            // Any exception from a command, such as no matching object or member, is printed after
            // "error:" and the loop reads the next line, so one bad line does not end the run.
            // Input ends when ReadLine gives null.
            try { Komut(satir); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>
    /// The GameObject constructor puts every new object among the scene's roots. SetParent then
    /// moves it under the parent and wakes it only if the parent is active in the scene.
    /// </summary>
    static GameObject Yeni(string ad, GameObject ust = null)
    {
        GameObject nesne = new GameObject(ad);
        if (ust != null) nesne.transform.SetParent(ust.transform, false);
        return nesne;
    }

    // A popup prefab: an Animator in state "Open" where the script closes through it, and
    // MuteBackgroundMusic where the popup quiets the music.
    static GameObject Popup<T>(string ad, bool animator, bool sessiz) where T : MonoBehaviour, new()
    {
        // Engine.Prefab keeps the object out of the scene, so the components added below get no
        // Awake or Start here. They run only in the clone that a PopupOpener makes with
        // Instantiate.
        GameObject popup = Engine.Prefab(ad);
        popup.AddComponent<T>();
        // The state name is a plain field, so each clone's Animator starts with it too.
        if (animator) popup.AddComponent<Animator>().Play("Open");
        if (sessiz) popup.AddComponent<MuteBackgroundMusic>();
        return popup;
    }

    // The scene of the game, with the loaded level's name, up to its first frame.
    public static void Kur(string level)
    {
        // Clearing first drops any earlier scene's objects, pending Start calls, routines and
        // destroys. PlayerPrefs, Time.timeScale and AudioListener.volume are held elsewhere and
        // keep their values.
        Engine.Clear();
        Application.loadedLevelName = level;

        // This object must be named "Canvas", because PopupOpener.Start finds it by that name and
        // every opened popup is parented under it.
        GameObject canvas = Yeni("Canvas");
        canvas.AddComponent<Canvas>();
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(800, 480);
        // An unset "toplampara" reads as 0, so a fresh run shows "0".
        Yeni("InfoText", canvas).AddComponent<Text>().text = PlayerPrefs.GetInt("toplampara").ToString();
        Yeni("Draggable").AddComponent<MadDragStopDraggable>();
        Yeni("InitialPlayerPrefs").AddComponent<InitialPlayerPrefs>();
        GameObject muzik = Yeni("BackgroundMusic");
        muzik.AddComponent<AudioSource>();
        muzik.AddComponent<BackgroundMusic>();
        GameObject kamera = Yeni("Main Camera");
        kamera.AddComponent<tamekranreklam>();
        kamera.AddComponent<Newgameadd>();
        GameObject zaman = Yeni("Timekeeper");
        zaman.AddComponent<Timekeeper>();
        zaman.AddComponent<Clock>().key = "Root";
        Yeni("CF-Stick-And-4-Buttons");

        GameObject kodlar = Yeni("Kodlar");
        Kontrol kontrol = kodlar.AddComponent<Kontrol>();
        // Range(2, 8) gives 2 through 9, eight objects, so index i of each array matches the key
        // "araba" + (i + 2) or "harita" + (i + 2) that Kontrol reads. Each lock starts active
        // until Kontrol.Start sets it.
        kontrol.arabakilitleri = Enumerable.Range(2, 8).Select(i => Yeni("Kilit araba" + i, kodlar)).ToArray();
        kontrol.haritakilitleri = Enumerable.Range(2, 8).Select(i => Yeni("Kilit harita" + i, kodlar)).ToArray();
        // AddComponent on an active object runs Awake at once, but Start waits for the next frame,
        // so assigning popupPrefab afterwards still comes before PopupOpener.Start.
        kodlar.AddComponent<KodOpener>().popupPrefab = Popup<MainPopup>("OnayPopup", false, false);
        kodlar.AddComponent<MainPopupOpener>().popupPrefab = Popup<LevelBuyPopup>("BuyPopup", true, false);

        Butonlar butonlar = Yeni("Butonlar").AddComponent<Butonlar>();
        butonlar.sesbari = Yeni("Slider").AddComponent<Slider>();
        butonlar.MusicToogle = Yeni("Toggle").AddComponent<Toggle>();
        butonlar.MainCanvas = Yeni("MainCanvas").AddComponent<Canvas>();
        butonlar.PauseCanvas = Yeni("PauseCanvas").AddComponent<Canvas>();
        butonlar.SettingCanvas = Yeni("SettingCanvas").AddComponent<Canvas>();
        butonlar.WinCanvas = Yeni("WinCanvas").AddComponent<Canvas>();
        butonlar.LoseCanvas = Yeni("LoseCanvas").AddComponent<Canvas>();
        // Only MainCanvas starts enabled.
        butonlar.PauseCanvas.enabled = butonlar.SettingCanvas.enabled = butonlar.WinCanvas.enabled = butonlar.LoseCanvas.enabled = false;

        GameObject banner = Yeni("Banner", canvas);
        // The Button goes on the same object as the Image so that Button.image finds that Image.
        banner.AddComponent<Image>().enabled = false;
        Yeni("MainAd").AddComponent<MainAd>().reklambuton = banner.AddComponent<Button>();

        GameObject meyve = Yeni("Meyve");
        meyve.AddComponent<SpriteRenderer>();
        meyve.AddComponent<AudioSource>();
        Meyve meyveKod = meyve.AddComponent<Meyve>();
        meyveKod.Jell = Yeni("Jell", meyve).AddComponent<Animator>();
        meyveKod.Meyve1 = Yeni("Meyve1", meyve).AddComponent<Animator>();
        meyveKod.Meyve1.enabled = false;
        meyveKod.Effect = Engine.Prefab("Effect");
        GameObject oyuncu = Yeni("Player");
        oyuncu.tag = "Player";
        oyuncu.AddComponent<Collider2D>();

        GameObject katman = Yeni("OrderLayer");
        katman.AddComponent<SpriteRenderer>();
        OrderLayer orderLayer = katman.AddComponent<OrderLayer>();
        orderLayer.layerName = "Front";
        orderLayer.order = 5;

        Yeni("ExitButton", canvas).AddComponent<MainExitOpener>().popupPrefab = Popup<MainPopup>("ExitPopup", true, true);
        PlayPopupOpener seviye = Yeni("LevelButton", canvas).AddComponent<PlayPopupOpener>();
        seviye.starsObtained = 2;
        seviye.popupPrefab = Popup<PlayPopup>("LevelPopup", true, true);
        PlayPopup yildizli = seviye.popupPrefab.GetComponent<PlayPopup>();
        // The stars are children of the prefab, so Instantiate copies them with it and points the
        // clone's stars array at the copied stars, not at these.
        yildizli.stars = Enumerable.Range(1, 3).Select(i => Yeni("Star" + i, seviye.popupPrefab)).ToArray();
        GameObject rate = Yeni("Rate");
        rate.AddComponent<Rate>();
        rate.AddComponent<PlayKontrol>().popupPrefab = Popup<MainPopup>("RatePopup", true, true);

        // This first frame runs Start on every component woken above.
        Engine.Frame(Adim);
    }

    // Runs one command: "Object.method [arg]", "Object.member=value", "wait seconds", "show [Object]".
    public static void Komut(string satir)
    {
        satir = satir.Trim();
        // Group 1 takes the shortest name before a dot that is followed by a word, and group 3 is
        // "=", a space or nothing. For example, "Slider.value=0.5" gives Slider, value, "=",
        // "0.5". A line like "wait 1.5" also matches (as "wait 1" and "5"), which is why the show
        // and wait forms are tested before komut.Success.
        Match komut = Regex.Match(satir, @"^(.+?)\.(\w+)(=| |$)(.*)$");
        if (satir == "show")
        {
            Console.WriteLine($"timeScale {Time.timeScale}, volume {AudioListener.volume}, level {Application.loadedLevelName}");
            Console.WriteLine(string.Join(", ", Engine.Objects().Select(g => g.name)));
        }
        else if (satir.StartsWith("show "))
        {
            // Skip(1) drops the Transform, which the GameObject constructor always adds first.
            // Only public fields and properties holding a bool, int, float or string are printed.
            foreach (Component c in Bul(satir.Substring(5)).GetComponents<Component>().Skip(1))
            {
                var uyeler = c.GetType().GetFields().Select(f => (f.Name, Deger: f.GetValue(c)))
                    .Concat(c.GetType().GetProperties().Select(p => (p.Name, Deger: p.GetValue(c))))
                    .Where(u => u.Deger is bool or int or float or string);
                Console.WriteLine(c.GetType().Name + ": " + string.Join(", ", uyeler.Select(u => u.Name + " " + u.Deger)));
            }
        }
        else if (satir.StartsWith("wait "))
        {
            // The span is cut into frames of Adim and rounded, so "wait 1" runs 20 frames and
            // "wait 0.01" runs none. The number is read with a dot in any culture.
            Engine.Run(float.Parse(satir.Substring(5), CultureInfo.InvariantCulture), Adim);
        }
        else if (komut.Success)
        {
            GameObject nesne = Bul(komut.Groups[1].Value);
            string ad = komut.Groups[2].Value, arg = komut.Groups[4].Value;
            if (komut.Groups[3].Value == "=")
            {
                // The first component, in the order they were added, that has a public member of
                // that name wins. First throws when none has it, and a property with no setter
                // fails in SetValue.
                var uye = nesne.GetComponents<Component>().SelectMany(c => c.GetType().GetMember(ad).Select(m => (c, m))).First();
                if (uye.m is FieldInfo alan) alan.SetValue(uye.c, Cevir(arg, alan.FieldType));
                else ((PropertyInfo)uye.m).SetValue(uye.c, Cevir(arg, ((PropertyInfo)uye.m).PropertyType));
            }
            else
            {
                // An empty argument picks a method with no parameters and any other argument picks
                // a method with exactly one. Overloads with other counts are never chosen.
                int sayi = arg == "" ? 0 : 1;
                var hedef = nesne.GetComponents<Component>().SelectMany(c => c.GetType().GetMethods().Select(m => (c, m)))
                    .First(h => h.m.Name == ad && h.m.GetParameters().Length == sayi);
                object[] degerler = sayi == 0 ? null : new[] { Cevir(arg, hedef.m.GetParameters()[0].ParameterType) };
                // DoNotWrapExceptions lets the script's own exception reach Main, so its message
                // is printed rather than a TargetInvocationException's.
                hedef.m.Invoke(hedef.c, BindingFlags.DoNotWrapExceptions, null, degerler, null);
            }
            // Each set or call is followed by one frame, so components it created get Start and
            // routines that are due resume.
            Engine.Frame(Adim);
        }
        else Console.WriteLine("unknown command: " + satir);
    }

    /// <summary>
    /// Only active objects in the scene are found, so a prefab, an inactive object or a child of an
    /// inactive one gives this error.
    /// </summary>
    static GameObject Bul(string ad) => GameObject.Find(ad) ?? throw new ArgumentException("no active object " + ad);

    // A number, true/false or text as the parameter's type; an object's name for a component or object.
    static object Cevir(string arg, Type tip) =>
        typeof(Component).IsAssignableFrom(tip) ? Bul(arg).GetComponent(tip)
        : tip == typeof(GameObject) ? Bul(arg)
        : Convert.ChangeType(arg, tip, CultureInfo.InvariantCulture);
}
