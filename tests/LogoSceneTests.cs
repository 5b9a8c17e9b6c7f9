/*
 * Drives the logo scene end to end against a local GameServer that serves a per-test copy of the
 * content folder. The constructor copies the content, starts the server on a free loopback port,
 * points UNITY_WWW_HOST at it, moves persistentDataPath into the temp folder and captures every
 * log message. Each test edits mph_config.json in place through Config, seeds PlayerPrefs, runs
 * Play, and then checks the returned string, the server's request list, saved prefs, downloaded
 * files and the captured log lines. Dispose undoes the global hooks and deletes the temp folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Xunit;

// One class, so the runs, which share the engine's state, go one at a time.
public class LogoSceneTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own fresh folder.
    /// </summary>
    readonly string data_ = Path.Combine(Path.GetTempPath(), "logo-tests-" + Guid.NewGuid().ToString("N"));
    readonly string content_;
    readonly GameServer server_;
    readonly List<string> logs_ = new List<string>();
    /// <summary>
    /// Kept so Dispose can restore the culture that PrivacyButtonsOpenTheDocumentsAndAgree switches
    /// to ko-KR.
    /// </summary>
    readonly CultureInfo culture_ = CultureInfo.CurrentUICulture;

    public LogoSceneTests()
    {
        content_ = Path.Combine(data_, "content");
        Directory.CreateDirectory(content_);
        // Copying lets tests rewrite config and table files without touching the files in the
        // build output.
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "content")))
            File.Copy(file, Path.Combine(content_, Path.GetFileName(file)));
        int port = FreePort();
        server_ = new GameServer(port, content_);
        // Every HTTP request from the scene must reach the local server on this port for the
        // request assertions to hold.
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:" + port);
        Application.persistentDataPath = Path.Combine(data_, "player");
        Application.logMessageReceived += OnLog;
        NewScene();
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        // Undoes the 4.5 s frame step a test may set, so the next test runs at normal speed.
        Time.captureDeltaTime = 0f;
        CultureInfo.CurrentUICulture = culture_;
        server_.Dispose();
        Directory.Delete(data_, true);
    }

    /// <summary>
    /// Only the message is kept, because assertions compare whole log lines by equality or prefix.
    /// </summary>
    void OnLog(string message, string stackTrace, LogType type) => logs_.Add(message);

    static int FreePort()
    {
        // Port 0 makes the OS pick an unused port, which is read back before the listener is
        // released.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void NewScene()
    {
        FrameLoop.Reset();
        SystemMsg.text_ = null;
    }

    /// <summary>
    /// Resets the frame loop and message text before each run, while PlayerPrefs and the persistent
    /// files carry over between runs in one test.
    /// </summary>
    static string Play(float seconds, params string[] args)
    {
        NewScene();
        return LogoScene.Play(args, seconds);
    }

    /// <summary>
    /// A plain text replace: if the text is not found the file stays unchanged, so callers must
    /// match the file's exact spacing and quoting.
    /// </summary>
    void Config(string text, string replacement)
    {
        string file = Path.Combine(content_, "mph_config.json");
        File.WriteAllText(file, File.ReadAllText(file).Replace(text, replacement));
    }

    static void SavePrefs(params (string key, string value)[] prefs)
    {
        foreach (var pref in prefs)
            PlayerPrefs.SetString(pref.key, pref.value);
        // Save writes the values out so the next run reads them.
        PlayerPrefs.Save();
    }

    [Fact]
    public void NewUserRunsToTutorial()
    {
        Assert.Equal("InGameScene_TUTO", Play(15));
        Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("USER_GSN", null)));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "StringTable")));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Character")));

        // Slow frames: each table comes within the time out, all five together take longer.
        string[] tables = { "Shop", "TipMessage", "UserLevel", "ShotType", "ResetTiming" };
        // Turns "Character": "1" into "Character": "1", "Shop": "1", "TipMessage": "1", ... so all
        // five tables are listed at version 1.
        Config("\"Character\": \"1\"", "\"Character\": \"1\", \"" + string.Join("\": \"1\", \"", tables) + "\": \"1\"");
        foreach (string table in tables)
            File.WriteAllText(Path.Combine(content_, "JSON" + table + ".json"), "{}");
        // With 4.5 s frames the 15 s budget covers only a few frames.
        Time.captureDeltaTime = 4.5f;
        Assert.Equal("InGameScene_TUTO", Play(15));
        Assert.All(tables, table => Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, table))));
    }

    [Fact]
    public void ReturningUserLogsInWithSavedGsnAndDownloadsOnlyChangedTables()
    {
        Play(15);
        string gsn = PlayerPrefs.GetString("USER_GSN", null);
        // The last daily login is three days back, so the next login should be logged as day four.
        SavePrefs(("TUTO", "1"), ("DAILYLOGIN", DateTime.UtcNow.Date.AddDays(-3).ToShortDateString()));
        // Raising only StringTable's version should cause that table alone to download again.
        Config("\"StringTable\": \"1\"", "\"StringTable\": \"2\"");
        // With the Character file gone, the assertion below shows that no request was made for it.
        File.Delete(Path.Combine(content_, "JSONCharacter.json"));
        // Clearing drops the first run's requests so only the second run is checked.
        server_.Requests.Clear();

        Assert.Equal("OutGameTemp", Play(15));
        Assert.Equal(gsn, NetDataMgr.Instance.MyGsn_);
        Assert.Contains("GET /PocketHeroesArena/DEV/JSONStringTable.json", server_.Requests);
        Assert.DoesNotContain("GET /PocketHeroesArena/DEV/JSONCharacter.json", server_.Requests);
        Assert.Equal(4, PlayerPrefs.GetInt("DAILYLOGINCOUNT", 0));
        Assert.Contains("FA_LogEvent DailyLogin Login Day4", logs_);
    }

    [Fact]
    public void MaintenanceShowsItsTimesAndRestarts()
    {
        // The verbatim strings match onoff\":\"0, a key inside JSON text that is stored as a
        // string, so the quotes are escaped.
        Config(@"onoff\"":\""0", @"onoff\"":\""1");
        Assert.Equal("0", Play(15, "OK"));
        Assert.Contains("[SystemMsg] Under maintenance from 2026-12-24 02:00 to 2026-12-24 06:00.", logs_);
    }

    [Fact]
    public void UpdateRequiredOpensTheStore()
    {
        Config("\"version\": \"1.0.0\"", "\"version\": \"1.0.1\"");
        Assert.Null(Play(8, "OK"));
        Assert.Contains("[SystemMsg] A new version is out. Please update.", logs_);
        Assert.Contains("OpenURL: itms-apps://itunes.apple.com/us/app/apple-store/idAPPLE_APP_ID", logs_);

        Config("\"version\": \"1.0.1\"", "\"version\": \"2.0.0\"");
        Assert.Null(Play(8, "OK", "-e", "Server", "live"));
        Assert.Contains("OpenURL: market://details?id=com.obberex.heroes.pocket.arena.pvp", logs_);
    }

    [Fact]
    public void NetworkErrorsShowThePopup()
    {
        string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
        // A fresh free port has no listener, so every connection fails.
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:" + FreePort());
        Assert.Equal("0", Play(15, "OK"));
        Assert.Contains("[SystemMsg] NETWORK ERROR!", logs_);

        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", host);
        logs_.Clear();
        // No JSONShop.json is written here, so the Shop download fails.
        Config("\"Character\": \"1\"", "\"Character\": \"1\", \"Shop\": \"1\"");
        Play(15, "OK");
        Assert.Contains("[Text_Info] TABLE DOWNLOAD FAILED!\n https://content-host.example/PocketHeroesArena/DEV/JSONShop.json", logs_);
        Assert.Contains("[SystemMsg] NETWORK ERROR!", logs_);

        // Removes the Shop entry again so the next run gets past the tables.
        Config(", \"Shop\": \"1\"", "");
        // A GSN the server does not know should yield the NOT_MEMBER error.
        SavePrefs(("USER_GSN", "999"));
        Assert.Equal("0", Play(8, "OK"));
        Assert.Contains("[SystemMsg] NETWORK ERROR! (NOT_MEMBER)", logs_);
    }

    [Fact]
    public void GsnClearDropsTheAccountAndIgnoresTheLogin()
    {
        // Seeded prefs let the assertions show which ones the clear removes, replaces or resets.
        SavePrefs(("USER_GSN", "100001"), ("RNDGUID", "old"), ("Chest1Tutorial", "1"), ("TUTO", "1"));
        Assert.Null(Play(8, "on_btn_gsn_clear"));
        Assert.Contains("POST /web_api", server_.Requests);
        Assert.Null(PlayerPrefs.GetString("USER_GSN", null));
        Assert.Null(PlayerPrefs.GetString("Chest1Tutorial", null));
        Assert.NotEqual("old", PlayerPrefs.GetString("RNDGUID", "old"));
        Assert.Equal(0, PlayerPrefs.GetInt("TUTO", -1));
    }

    [Fact]
    public void PrivacyButtonsOpenTheDocumentsAndAgree()
    {
        // Build is used without Play so the buttons can be clicked after a single frame.
        LogoMgr logo = LogoScene.Build();
        FrameLoop.Frame();
        logo.ClickedAgreeBtns(1);
        logo.ClickedAgreeBtns(2);
        // Switching culture changes the document suffix from _en to _ko.
        CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
        logo.ClickedAgreeBtns(1);
        Assert.Contains("OpenURL: https://policy.example/document1_en", logs_);
        Assert.Contains("OpenURL: https://policy.example/document2_en", logs_);
        Assert.Contains("OpenURL: https://policy.example/document1_ko", logs_);

        GameObject panel = LogoScene.Get<GameObject>(logo, "Pan_AgreeGlobal");
        logo.BtnClick_AgreeGlobal();
        Assert.Equal(1, PlayerPrefs.GetInt("AGREEPOLICY", 0));
        Assert.Contains("FA_LogEvent PrivacyPolicy_Agree", logs_);
        Assert.Contains("FB_LogEvent 03b_PrivacyPolicy_Agree", logs_);
        // The condition never holds, so this runs the full 0.1 s; the panel must still be visible,
        // because hiding it is delayed.
        FrameLoop.Run(() => false, 0.1f);
        Assert.True(panel.activeSelf);
        FrameLoop.Run(() => !panel.activeSelf, 1f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void PushTokenAndMessagesAreLogged()
    {
        Assert.Equal("InGameScene_TUTO", Play(15, "push:news-sender"));
        // The prefix is 29 characters, so a length over 40 means at least 12 characters of token.
        Assert.Contains(logs_, log => log.StartsWith("Received Registration Token: ") && log.Length > 40);
        Assert.Contains("Received a new message from: news-sender", logs_);
    }

    [Fact]
    public void AndroidLauncherExtrasPickTheServer()
    {
        // Extras come as -e name value triples.
        Assert.Equal("InGameScene_TUTO", Play(15, "-e", "Server", "dev", "-e", "IP", "127.0.0.1", "-e", "Port", "9100"));
        Assert.Contains("GET /PocketHeroesArena/DEV/mph_config.json", server_.Requests);
        Assert.Equal(1, PlayerPrefs.GetInt("LASTDEVLOGIN", 0));
        Assert.Equal("127.0.0.1", ServerConnectMgr.Instance.SocketServerIP);
        Assert.Equal("9100", ServerConnectMgr.Instance.SocketServerPort);

        NewScene();
        Application.platform = RuntimePlatform.Android;
        // With no extras on Android, the LIVE config path must be requested and the dev login flag
        // cleared.
        LogoScene.Play(new string[0], 15);
        Assert.Contains("GET /PocketHeroesArena/LIVE/mph_config.json", server_.Requests);
        Assert.Equal(0, PlayerPrefs.GetInt("LASTDEVLOGIN", 0));
    }

    [Fact]
    public void VRCursorFollowsTheMouseAndSubmitsWhatItTouches()
    {
        VRCursor cursor = new GameObject("Cursor").AddComponent<VRCursor>();
        // 500 pixels × 0.01 gives x = 5, while z keeps its starting 2.
        cursor.xSens = 0.01f;
        cursor.transform.position = new Vector3(0f, 0f, 2f);
        Input.mousePosition = new Vector3(500f, 0f, 0f);
        FrameLoop.Frame();
        Assert.Equal(5f, cursor.transform.position.x, 3);
        Assert.Equal(2f, cursor.transform.position.z);
        Assert.Equal(5f, VRInputModule.cursorPosition.x, 3);

        Collider button = new GameObject("Button").AddComponent<Collider>();
        // SendMessage calls the cursor's trigger handlers by name.
        cursor.gameObject.SendMessage("OnTriggerEnter", button);
        Input.mouseButtonDown[0] = true;
        FrameLoop.Frame();
        Assert.Same(button.gameObject, VRInputModule.submittedObject);

        cursor.gameObject.SendMessage("OnTriggerExit", button);
        // Cleared so the next frame's result shows only whether a submit happened after the exit.
        VRInputModule.submittedObject = null;
        Input.mouseButtonDown[0] = true;
        FrameLoop.Frame();
        Assert.Null(VRInputModule.submittedObject);
    }
}
