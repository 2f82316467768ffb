using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One run of the client as a player has it: the server stand-in on free ports, a config pointing at it,
/// the player started on that config in the repo root.
/// </summary>
public static class Session
{
    public static Dictionary<int, int> Ports;
    static List<(FieldInfo, object)> initial;

    public static World World => GameServerHost.World;

    public static void Start(bool withServer = true, bool samePlayer = false, int generalPort = 0)
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "config", "General.xml"))) root = Path.GetDirectoryName(root);
        Directory.SetCurrentDirectory(root);
        // A new start of the client is a new process: its static state begins anew.
        if (initial == null)
        {
            initial = new List<(FieldInfo, object)>();
            foreach (var type in typeof(Global).Assembly.GetTypes())
                if (!type.IsGenericTypeDefinition)
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!field.IsLiteral && !field.IsInitOnly) initial.Add((field, field.GetValue(null)));
                }
        }
        foreach (var (field, value) in initial)
            field.SetValue(null, value is Array array ? array.Clone()
                : value != null && !(value is string) && value.GetType().GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(value.GetType()) : value);
        Ports = withServer ? GameServerHost.Start(0) : new Dictionary<int, int> { [0] = generalPort != 0 ? generalPort : FreePort() };
        string config = Path.Combine(Path.GetTempPath(), "General" + Ports[0] + ".xml");
        File.WriteAllText(config, Regex.Replace(File.ReadAllText("config/General.xml"), @"127\.0\.0\.1:\d+", "127.0.0.1:" + Ports[0]));
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "PlayerPrefs" + Environment.ProcessId + ".txt");
        if (!samePlayer) File.Delete(PlayerPrefs.FilePath);
        Player.Start(config);
    }

    public static void Stop()
    {
        UnityStandIn.Quit();
        GameServerHost.Stop();
    }

    static int FreePort()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Carries out a player's command (DESIGN.md, "The start").</summary>
    public static string Do(string command) => Player.Execute(command);

    /// <summary>Runs frames until the condition holds; false after the time-out.</summary>
    public static bool Until(Func<bool> condition, float seconds = 15) => UnityStandIn.RunUntil(condition, seconds);

    /// <summary>Runs frames until the screen shows the text somewhere.</summary>
    public static bool Shows(string text, float seconds = 15) => Until(() => Do("show").Contains(text), seconds);

    public static string Text(string path) => UnityStandIn.SceneRoot.transform.Find(path).GetComponent<Text>().text;

    /// <summary>The message the toast shows (or showed last).</summary>
    public static string Toast => global::Toast.Instance.transform.Find("Text").GetComponent<Text>().text;

    /// <summary>Logs in from the Login scene and waits for the game list.</summary>
    public static void Login(string email, string password)
    {
        Until(() => Do("show").Contains("thành công"));
        Do("type LoginDlg/Email " + email);
        Do("type LoginDlg/Password " + password);
        Do("click LoginDlg LoginDialog.LoginButtonClick");
        Until(() => UnityStandIn.SceneName == "ListGame");
        UnityStandIn.RunFrames(10);
    }

    /// <summary>From ListGame: chooses the game, waits for its Lobby, joins the board named so, waits for the
    /// table scene and sits down on seat 1.</summary>
    public static void EnterTable(int gameID, string board = "Chung 1", bool sit = true)
    {
        Do("click ListGame/GameMenuItem" + gameID + " ItemGame.GameClick");
        JoinBoard(board);
        AtTable(sit);
    }

    /// <summary>Waits for the table scene's GamePlayManager Start and, with sit, sits down on seat 1.</summary>
    public static void AtTable(bool sit = true)
    {
        Until(() => UnityEngine.Object.FindObjectOfType<GamePlayManager>()?.Players.Count > 0);
        if (sit)
        {
            Do("click Sit1 SitManager.SitClick");
            Until(() => Global._manager.MyWinner.isPlayer);
        }
    }

    /// <summary>In the Lobby: waits for the board list to show the board named so and clicks its row.</summary>
    public static void JoinBoard(string board)
    {
        Until(() => UnityStandIn.SceneName == "Lobby" && Do("show lstBoard").Contains("text=\"" + board + "\""));
        var row = UnityStandIn.SceneRoot.transform.Find("lstBoard").Cast<Transform>().First(r => r.Find("BoardName_txt").GetComponent<Text>().text == board);
        Do("click lstBoard/" + row.name + " ItemListBoard.JoinBoardClick");
    }
}
