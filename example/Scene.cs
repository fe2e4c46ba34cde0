using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Unity's part: makes the scene's objects in the order the game needs, then runs frames and
/// carries out the player's commands.
/// </summary>
public static class Scene
{
    /// <summary>
    /// GameIe, GameIeAuto, ToolManager (with its UI and 3D roots), SoundHelper and the main camera
    /// first; then GameManager with its Par, which wakes the game; then the four drag scripts,
    /// each with its land view's drag position; then the first frame.
    /// </summary>
    public static void Start()
    {
        new GameObject("GameIe").AddComponent<GameIe>();
        new GameObject("GameIeAuto").AddComponent<GameIeAuto>();
        var tools = new GameObject("ToolManager").AddComponent<ToolManager>();
        tools.UiRoot = new GameObject("UI Root").transform;
        tools.ObjRoot = new GameObject("3D Root").transform;
        new GameObject("SoundHelper").AddComponent<SoundHelper>();
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        var par = new GameObject("Par");
        par.AddComponent<ParticleSystem>();
        // Unity sets a component's fields before its Awake: the object wakes when it is switched on.
        var gm = new GameObject("GameManager");
        gm.SetActive(false);
        gm.AddComponent<GameManager>().Par = par;
        gm.SetActive(true);
        new GameObject("DragPosOne").AddComponent<DragManagerOne>().DragTransform = GameObject.FindPath("DragPosOne").transform;
        new GameObject("DragPosTwo").AddComponent<DragManagerTwo>().DragTransform = GameObject.FindPath("DragPosTwo").transform;
        new GameObject("DragPosThree").AddComponent<DragManagerThree>().DragTransform = GameObject.FindPath("DragPosThree").transform;
        new GameObject("DragPosFour").AddComponent<DragManagerFour>().DragTransform = GameObject.FindPath("DragPosFour").transform;
        EngineLoop.RunFrame();
    }

    /// <summary>
    /// Carries out one command line; false once the game has ended (quit, or the app exited).
    /// </summary>
    public static bool Execute(string line, TextWriter output)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "":
                break;
            case "tap":
                OnScreen(rest, output)?.SendMessage("OnClick");
                EngineLoop.RunFrame();
                break;
            case "hold":
                int cut = rest.LastIndexOf(' ');
                var held = OnScreen(rest.Substring(0, cut), output);
                if (held == null) break;
                held.SendMessage("OnPress", true);
                EngineLoop.Run(Seconds(rest.Substring(cut + 1)));
                held.SendMessage("OnPress", false);
                EngineLoop.RunFrame();
                break;
            case "drag":
                Drag(Seconds(rest));
                break;
            case "wait":
                EngineLoop.Run(Seconds(rest));
                break;
            case "screen":
                foreach (var label in UIRenderer.VisibleLabels())
                    output.WriteLine(label.Key + ": " + label.Value.Replace("\n", "\\n"));
                break;
            case "pause":
                EngineLoop.Send("OnApplicationFocus", false);
                EngineLoop.Send("OnApplicationPause", true);
                // The engine writes the prefs to disk when the app goes to the background.
                PlayerPrefs.Save();
                break;
            case "resume":
                EngineLoop.Send("OnApplicationPause", false);
                EngineLoop.Send("OnApplicationFocus", true);
                EngineLoop.RunFrame();
                break;
            case "quit":
                EngineLoop.Quit();
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        return !EngineLoop.HasQuit;
    }

    private static float Seconds(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The touch reaches an object on screen: one that is active in the hierarchy. It gets the
    /// UI's touch messages (OnClick, OnPress).
    /// </summary>
    private static GameObject OnScreen(string path, TextWriter output)
    {
        var go = GameObject.FindPath(path);
        if (go == null || !go.activeInHierarchy)
        {
            output.WriteLine("not on screen: " + path);
            return null;
        }
        return go;
    }

    /// <summary>
    /// Presses mid-screen, moves the pointer DY pixels up over ten frames and lets go.
    /// </summary>
    private static void Drag(float dy)
    {
        var start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.mousePosition = start;
        Input.SetMouseButton(0, true);
        EngineLoop.RunFrame();
        for (int i = 1; i <= 10; i++)
        {
            Input.mousePosition = start + new Vector3(0, dy * i / 10f, 0);
            EngineLoop.RunFrame();
        }
        Input.SetMouseButton(0, false);
        EngineLoop.RunFrame();
    }
}
