/*
 * Tests the cross-promotion banner by pointing HttpClient's default proxy at a local ConfigServer.
 * The game's requests for the config host are then answered from a folder: either the shipped www
 * folder or a temporary one holding a given p/kodlar.html. After a short wait, the tests check the
 * saved prefs, the banner image, the button state and the URL opened by a click. They also cover a
 * broken config and an unreachable server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The cross-promotion banner against the config server's replacement, reached through the proxy.
/// </summary>
public class MainAdTestleri : Oyun
{
    /// <summary>
    /// The shipped config and banner are read from the www folder beside the test binaries.
    /// </summary>
    static readonly string Www = Path.Combine(AppContext.BaseDirectory, "www");

    // Serves the shipped folder, or one whose p/kodlar.html holds the given text, then starts the game.
    static void Sunucu(string kodlar = null)
    {
        string folder = Www;
        if (kodlar != null)
        {
            // A fresh temporary folder per call. The shipped banner is copied in so image links in
            // the custom config resolve.
            folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "p"));
            File.WriteAllText(Path.Combine(folder, "p", "kodlar.html"), kodlar);
            File.Copy(Path.Combine(Www, "p", "banner.png"), Path.Combine(folder, "p", "banner.png"));
        }
        // ConfigServer.Start's return value is used as the proxy port.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ConfigServer.Start(folder, 0));
        Basla("Menu");
        Do("wait 0.1");
    }

    static Image Banner => Get<Image>("Banner");

    [Fact]
    public void BannerFromTheConfigServer()
    {
        Sunucu();
        Assert.Equal("5", PlayerPrefs.GetString("reklamverilenuygulamano"));
        Assert.Equal("1", PlayerPrefs.GetString("reklamaktifpasif"));
        // The shipped banner image is 480 pixels wide; the click opens the promoted page from the
        // config.
        Assert.Equal(480, Banner.sprite.texture.width);
        Assert.True(Banner.enabled);
        Assert.True(Get<Button>("Banner").enabled);
        Do("MainAd.kendireklaminagit");
        Assert.Equal(new[] { "OpenURL http://config.example/p/tanitilan.html" }, Debug.lines);
    }

    [Fact]
    public void ThisAppPromotedShowsTheAlternative()
    {
        // The first image link here has no file in the folder, yet a sprite is still set, and a
        // click opens the b page.
        Sunucu("xö18çhttp://config.example/p/a.htmlçhttp://config.example/p/yok.pngçhttp://config.example/p/b.htmlçhttp://config.example/p/banner.pngç2ç1");
        Assert.NotNull(Banner.sprite);
        Do("MainAd.kendireklaminagit");
        Assert.Equal(new[] { "OpenURL http://config.example/p/b.html" }, Debug.lines);
    }

    [Fact]
    public void InactiveOrBrokenConfigsShowNoPicture()
    {
        // With this config no sprite is set, but the button stays enabled.
        Sunucu("xö5çhttp://config.example/p/a.htmlçhttp://config.example/p/banner.pngçbçcç2ç0");
        Assert.Null(Banner.sprite);
        Assert.True(Get<Button>("Banner").enabled);
        // Prefs are cleared so the checks below see only what each later config saves.
        PlayerPrefs.DeleteAll();
        Sunucu("no separator");
        Assert.False(PlayerPrefs.HasKey("gerekli"));
        Sunucu("xö5çaçb");
        // A text with too few fields is still saved under gerekli but sets no promotion keys and
        // no picture.
        Assert.Equal("5çaçb", PlayerPrefs.GetString("gerekli"));
        Assert.False(PlayerPrefs.HasKey("reklamverilenuygulamano"));
        Assert.Null(Banner.sprite);
    }

    [Fact]
    public void NoServerDisablesTheButton()
    {
        // Starting and stopping a listener yields a loopback port with nothing listening, so the
        // proxy connection fails.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        closed.Stop();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
        // Sahne.Kur is called directly instead of Basla, because Basla clears Debug.lines after
        // the first frames and would drop the error line checked below.
        Sahne.Kur("Menu");
        Do("wait 0.1");
        Assert.False(Get<Button>("Banner").enabled);
        Assert.StartsWith("WWW Error: ", Debug.lines[^1]);
    }
}
