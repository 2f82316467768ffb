// Stand-in of the Unity player (scene table, frame loop, typed input), for running this client without Unity.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Loads the client's scenes, runs its frames and carries out typed commands (see DESIGN.md, "The start").</summary>
public static class Player
{
    /// <summary>Each Loader.Scene name and the root scripts of that scene, by type name.</summary>
    public static readonly Dictionary<string, string[]> SceneScripts = new Dictionary<string, string[]>
    {
        ["Login"] = new[] { "Login" },
        ["Loading"] = new[] { "LoaderCallback", "LoadingProgressBar" },
        ["ListGame"] = new[] { "ListGameManager", "ListGame_InfoUser" },
        ["Lobby"] = new[] { "Lobby" },
        ["NapTheDT"] = new[] { "NaptheManager" },
        ["HistoryNaptheDT"] = new[] { "HistoryNaptheManager" },
        ["ChangeCentGold"] = new[] { "CentGoldGemManager" },
        ["ChuyenCent"] = new[] { "ChuyenCENTManager" },
        ["BangHoi"] = new[] { "BangHoiManager" },
        ["GamePlayJackpot"] = new[] { "JackpotManager" },
        ["GamePlayTIENDOAN"] = new[] { "GamePlayTIENDOAN" },
        ["GamePlayRoulette"] = new[] { "GamePlayRouletteManager" },
        ["GamePlaySICBO"] = new[] { "GamePlaySicboManager" },
        ["GamePlayBAUCUA"] = new[] { "GamePlayBauCuaManager" },
        ["GamePlaySOCDIA"] = new[] { "GamePlaySocDiaManager" },
        ["GamePlayPHOM"] = new[] { "GamePlayManager_PHOM" },
        ["GamePlayTLDL"] = new[] { "GamePlayManager_TLDL" },
        ["GamePlayCAO"] = new[] { "GamePlayManager_CAO" },
        ["GamePlayBINH"] = new[] { "GamePlayManager_BINH" },
        ["GamePlayXITO"] = new[] { "GamePlayManager_XITO" },
        ["GamePlayPOKER"] = new[] { "GamePlayManager_POKER" },
        ["GamePlayCHAN"] = new[] { "GamePlayManager_CHAN" },
    };

    /// <summary>Values and links a scene sets that no name gives, keyed as UnityStandIn.InspectorValues ("Type.field",
    /// "NAME/Type.field", "PARENT/NAME/Type.field"); a string for an object field is the path from the holder (".." its parent) of what it links to.</summary>
    public static readonly Dictionary<string, object> SceneValues = new Dictionary<string, object>
    {
        ["MenhGia_cbo/Dropdown.options"] = new[] { "10.000", "20.000", "30.000", "50.000", "100.000", "200.000", "300.000", "500.000" }
            .Select(value => new Dropdown.OptionData { text = value + " VND" }).ToList(),
        ["TaiTroManager.GroupCoin"] = "GroupCoin",
        ["BetXSManager.GroupBet"] = "GroupBet",
        ["HisDayBetXS.GroupBet"] = "GroupBet",
        ["GamePlayManager.msgBox"] = "MessageBox",
        ["GamePlayManager.MyCL"] = "TimerCoundown",
        ["GamePlayManager.chatBox"] = "Chat",
        ["GamePlayManager.menu"] = "Menu",
        ["MenuGamePlay.settingDealer"] = "../SettingDealer",
        ["MenuGamePlay.ruong"] = "../Ruong",
        ["MenuGamePlay.goldgem"] = "../GoldGem",
        ["OnUIGameReceive.huvang"] = "../HuVang",
        ["GamePlayManager_CAO.betDialog"] = "BetDialog",
        ["GamePlayManager_BINH.boxKeoBai"] = "BoxKeoBai",
        ["BoxKeoBaiBINH.BOXCARDKEO"] = "BoxCard1",
        ["BoxKeoBaiBINH.BOXCHIDAU"] = "BoxCHI1",
        ["BoxKeoBaiBINH.BOXCHIGIUA"] = "BoxCHI2",
        ["BoxKeoBaiBINH.BOXCHICUOI"] = "BoxCHI3",
        ["BoxKeoBai/BoxCard1/BoxCardBINH.AllowDrag"] = true,
        ["BoxKeoBai/BoxCHI1/BoxCardBINH.AllowDrag"] = true,
        ["BoxKeoBai/BoxCHI2/BoxCardBINH.AllowDrag"] = true,
        ["BoxKeoBai/BoxCHI3/BoxCardBINH.AllowDrag"] = true,
        ["PhomLongManager.boxphomngang"] = "boxphomngang",
        ["PhomLongManager.boxphomdoc"] = "boxphomdoc",
        ["BoxCardShowBINH.CHIDAU"] = "CHIDAU",
        ["BoxCardShowBINH.CHIGIUA"] = "CHIGIUA",
        ["BoxCardShowBINH.CHICUOI"] = "CHICUOI",
    };

    public static bool Quitting { get; private set; }

    /// <summary>Fills the engine's scene table, gives Login its config path and the scenes their values, and loads the Login scene.</summary>
    public static void Start(string config)
    {
        try { Assembly.Load("GameClient"); } catch (IOException) { }
        foreach (var scene in SceneScripts)
        {
            var types = scene.Value.Select(FindType).ToArray();
            foreach (string missing in scene.Value.Where((name, i) => types[i] == null)) Debug.LogError("Scene " + scene.Key + ": no script " + missing);
            UnityStandIn.Scenes[scene.Key] = types.Where(t => t != null).ToArray();
        }
        UnityStandIn.InspectorValues["Login.URLConfig"] = config;
        foreach (var value in SceneValues) UnityStandIn.InspectorValues[value.Key] = value.Value;
        // Seats Sit1..SitN and page buttons Page1..Page10 carry their numbers.
        for (int i = 1; i <= 10; i++) (UnityStandIn.InspectorValues["Sit" + i + "/SitManager.noPlayer"], UnityStandIn.InspectorValues["Page" + i + "/Paging.indexPage"]) = (i, i);
        Quitting = false;
        UnityStandIn.SceneLoaded -= ShowScene;
        UnityStandIn.SceneLoaded += ShowScene;
        UnityStandIn.LoadScene("Login");
        UnityStandIn.RunFrames(1);
    }

    /// <summary>Runs frames at about 30 a second, carrying out one command line between frames, until quit or the end of input.</summary>
    public static void Run(TextReader input)
    {
        var lines = new BlockingCollection<string>();
        var reader = new Thread(() => { string line; while ((line = input.ReadLine()) != null) lines.Add(line); lines.Add("quit"); }) { IsBackground = true };
        reader.Start();
        while (!Quitting)
        {
            if (lines.TryTake(out string line))
            {
                string output = Execute(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            UnityStandIn.RunFrames(1);
        }
    }

    static void ShowScene(string name) { Console.WriteLine("scene " + name); }

    /// <summary>Carries out one command and returns what it shows.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try
        {
            switch (words[0])
            {
                case "show":
                    var shown = new StringBuilder();
                    if (words.Length > 1) Show(Lookup(words[1]), "", shown);
                    else foreach (var root in UnityStandIn.Roots.ToList()) if (root.activeSelf) Show(root.transform, "", shown);
                    return shown.ToString().TrimEnd('\n');
                case "type":
                    var at = Lookup(words[1], true).gameObject;
                    string text = line.TrimStart().Substring(words[0].Length).TrimStart().Substring(words[1].Length);
                    text = text.Length > 0 ? text.Substring(1) : "";
                    if (!at.TryGetComponent(out InputField _) && at.TryGetComponent(out Text label)) label.text = text;
                    else at.GetComponent<InputField>().text = text;
                    return "";
                case "toggle":
                    // isOn is set directly whatever interactable holds, while a Unity click on a
                    // non-interactable Toggle changes nothing.
                    Lookup(words[1], true).gameObject.GetComponent<Toggle>().isOn = words[2] == "on";
                    return "";
                case "click":
                    return Click(words);
                case "wait":
                    UnityStandIn.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "";
                case "quit":
                    UnityStandIn.Quit();
                    Quitting = true;
                    return "";
                default:
                    return "commands: show [PATH] | type PATH TEXT | toggle PATH on|off | click PATH [Type.Method [ARGS...]] | wait SECONDS | quit\n"
                        + "PATH: names under the scene root split by /, a missing part made as Transform.Find makes it; NAME[N]: the Nth child named NAME";
            }
        }
        catch (Exception e)
        {
            return e is KeyNotFoundException || e is IndexOutOfRangeException || e is FormatException ? e.Message : e.ToString();
        }
    }

    static string Click(string[] words)
    {
        if (words.Length < 3)
        {
            if (!Lookup(words[1]).gameObject.TryGetComponent(out Button button)) return "no Button at " + words[1];
            EventSystem.current.SetSelectedGameObject(button.gameObject);
            // The listeners run even when the Button is not interactable or its object is
            // inactive, while a Unity Button ignores a click in those states.
            button.onClick.Invoke();
            return "";
        }
        int dot = words[2].LastIndexOf('.');
        Type type = FindType(words[2].Substring(0, dot)) ?? throw new KeyNotFoundException("no type " + words[2].Substring(0, dot));
        string[] args = words.Skip(3).ToArray();
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == words[2].Substring(dot + 1) && m.GetParameters().Length == args.Length)
            ?? throw new KeyNotFoundException("no public " + words[2] + " taking " + args.Length + " arguments");
        Transform at = Lookup(words[1], true);
        Component target = null;
        for (Transform t = at; !method.IsStatic && target == null && t != null; t = t.parent) t.gameObject.TryGetComponent(type, out target);
        if (!method.IsStatic && target == null) target = at.gameObject.GetComponent(type);
        EventSystem.current.SetSelectedGameObject(at.gameObject);
        var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        try { method.Invoke(target, values); }
        catch (TargetInvocationException e) { return "EXCEPTION " + e.InnerException; }
        return "";
    }

    /// <summary>The object at PATH under the scene root, NAME[N] being the Nth child named NAME; with make, a missing
    /// part is made as the code's own Transform.Find makes it (a scene holds it from its load).</summary>
    static Transform Lookup(string path, bool make = false)
    {
        Transform current = UnityStandIn.SceneRoot.transform;
        foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            var rows = current.Cast<Transform>().Where(c => c.name == part).ToList();
            var indexed = Regex.Match(part, @"^(.+)\[(\d+)\]$");
            if (rows.Count == 0 && indexed.Success) rows = current.Cast<Transform>().Where(c => c.name == indexed.Groups[1].Value).Skip(int.Parse(indexed.Groups[2].Value) - 1).ToList();
            else if (rows.Count == 0 && make) rows.Add(current.Find(part));
            current = rows.FirstOrDefault() ?? throw new KeyNotFoundException("no object " + path);
        }
        return current;
    }

    static void Show(Transform at, string indent, StringBuilder shown)
    {
        var gameObject = at.gameObject;
        var twins = at.parent?.Cast<Transform>().Where(c => c.name == at.name).ToList();
        shown.Append(indent).Append(at.name).Append(twins?.Count > 1 ? "[" + (twins.IndexOf(at) + 1) + "]" : "");
        if (gameObject.TryGetComponent(out InputField field)) shown.Append(" input=\"").Append(field.text).Append('"');
        if (gameObject.TryGetComponent(out Text label)) shown.Append(" text=\"").Append(label.text).Append('"');
        if (gameObject.TryGetComponent(out Toggle toggle)) shown.Append(toggle.isOn ? " on" : " off");
        if (gameObject.TryGetComponent(out Image image) && image.sprite != null) shown.Append(" sprite=\"").Append(image.sprite.name).Append('"');
        if (gameObject.TryGetComponent(out Selectable selectable) && !selectable.interactable) shown.Append(" not-interactable");
        shown.Append('\n');
        foreach (Transform child in at)
            if (child.gameObject.activeSelf) Show(child, indent + "  ", shown);
    }

    static Type FindType(string name)
    {
        return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
    }
}
