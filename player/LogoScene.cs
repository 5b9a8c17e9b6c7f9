// The start: does the Unity player's part of running the Logo scene, and no more.
using System;
using System.Collections.Generic;
using System.Reflection;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class LogoScene
{
    // The Logo scene's objects, with LogoMgr's serialized fields set as the scene sets them.
    public static LogoMgr Build()
    {
        LogoMgr logo = new GameObject("LogoMgr").AddComponent<LogoMgr>();
        Set(logo, "loading_img_", new GameObject("Img_Loading").transform);
        Set(logo, "text_info_bg_", new GameObject("Bg_TextInfo").AddComponent<RectTransform>());
        Set(logo, "text_info_", new GameObject("Text_Info").AddComponent<Text>());
        Set(logo, "temp_replace_logon_gsn_", new GameObject("Text_TempGsn").AddComponent<Text>());
        Set(logo, "Pan_AgreeGlobal", new GameObject("Pan_AgreeGlobal"));
        Set(logo, "Pan_Logo", new GameObject("Pan_Logo"));
        Set(logo, "Pan_Intro", new GameObject("Pan_Intro"));
        Set(logo, "Obj_ClearGsn", new GameObject("Obj_ClearGsn"));
        Set(logo, "img_logo", new GameObject("Img_Logo").AddComponent<Image>());
        Get<GameObject>(logo, "Pan_Intro").SetActive(false);
        Get<GameObject>(logo, "Obj_ClearGsn").SetActive(false);
        return logo;
    }

    public static T Get<T>(LogoMgr logo, string field) => (T)typeof(LogoMgr).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logo);

    static void Set(LogoMgr logo, string field, object value) =>
        typeof(LogoMgr).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(logo, value);

    // Runs the scene until another scene is loaded or the seconds pass, and returns the scene loaded.
    // Arguments: "-e KEY VALUE" launches as Android with that extra; "OK" clicks OK on each message popup;
    // "push:SENDER" delivers a push message at the end; any other names a LogoMgr button handler
    // ("Name" or "Name:argument") clicked once the intro runs.
    public static string Play(string[] args, float seconds)
    {
        LogoMgr logo = Build();
        GameObject intro = Get<GameObject>(logo, "Pan_Intro");
        List<string> clicks = new List<string>(), pushes = new List<string>();
        for (int i = 0; i < args.Length; ++i)
        {
            if (args[i] == "-e")
            {
                Application.platform = RuntimePlatform.Android;
                AndroidJavaObject.launchExtras[args[i + 1]] = args[i + 2];
                i += 2;
            }
            else if (args[i].StartsWith("push:"))
                pushes.Add(args[i].Substring(5));
            else
                clicks.Add(args[i]);
        }
        bool clicked = false;
        FrameLoop.Run(() =>
        {
            if (clicks.Contains("OK") && SystemMsg.text_ != null)
                SystemMsg.on_btn_ok();
            if (!clicked && intro.activeSelf)
            {
                clicked = true;
                foreach (string[] click in clicks.FindAll(c => c != "OK").ConvertAll(c => c.Split(':')))
                    logo.gameObject.SendMessage(click[0], click.Length > 1 ? click[1] : null);
            }
            return SceneManager.loadedScene != null;
        }, seconds);
        pushes.ForEach(FirebaseMessaging.Deliver);
        PlayerPrefs.Save();
        return SceneManager.loadedScene;
    }

    static void Main(string[] args)
    {
        string scene = Play(args, 30f);
        Console.WriteLine("PlayerPrefs saved in " + Application.persistentDataPath);
        Console.WriteLine(scene == null ? "No scene loaded in 30 s" : "Scene loaded: " + scene);
    }
}
