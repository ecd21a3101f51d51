// The player: does the Unity host's part. It sets up the engine stand-in, registers the scenes,
// loads Loading and runs frames, taking one command a line on standard input:
//   wait SECONDS | frames N | tap PATH | drag PATH DX | click PATH | hold PATH SECONDS
//   type PATH TEXT | toggle PATH on|off | slider PATH VALUE | pick PATH INDEX | scroll PATH Y | key NAME
//   text PATH | size PATH | find PATH | scene | seed N | repeat N COMMAND | pause | quit
// PATH is as GameObject.Find takes it. It prints each scene load, each Debug.Log line and what
// text, size, find and scene ask for, and stops at the end of its input or when the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static readonly Vector3 Nowhere = new Vector3(-99999, -99999);

    static int Main(string[] args)
    {
        var data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA") ?? "data";
        Directory.CreateDirectory(data);
        Application.persistentDataPath = Path.GetFullPath(data);
        Application.streamingAssetsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets");
        Application.platform = RuntimePlatform.Android;
        Scenes.Register();
        Engine.LoadScene("Loading");
        Engine.Frame();
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("! " + line + ": " + e.Message); }
        }
        if (!Engine.Quitting) Engine.Quit();
        return 0;
    }

    static void Run(string line)
    {
        var parts = line.Split(new[] { ' ' }, 2);
        var rest = parts.Length > 1 ? parts[1] : "";
        string path = rest, arg = "";
        int cut = rest.LastIndexOf(' ');
        if (cut > 0) { path = rest.Substring(0, cut); arg = rest.Substring(cut + 1); }
        switch (parts[0])
        {
            case "wait": Frames((int)Math.Ceiling(Number(rest) / Engine.Step - 1e-3)); break;
            case "frames": Frames(int.Parse(rest)); break;
            case "repeat":
                var r = rest.Split(new[] { ' ' }, 2);
                for (int i = int.Parse(r[0]); i > 0 && !Engine.Quitting; i--) Run(r[1]);
                break;
            case "tap": Tap(Find(rest), 0); break;
            case "drag": Tap(Find(path), Number(arg)); break;
            case "click": Click(Find(rest), 0); break;
            case "hold": Click(Find(path), Number(arg)); break;
            case "type":
                var typed = rest.Split(new[] { ' ' }, 2);
                var field = Find(typed[0]).GetComponent<InputField>();
                field.text = typed.Length > 1 ? typed[1] : "";
                field.onEndEdit.Invoke(field.text);
                Engine.Frame();
                break;
            case "toggle": Find(path).GetComponent<Toggle>().isOn = arg == "on"; Engine.Frame(); break;
            case "slider": Find(path).GetComponent<Slider>().value = Number(arg); Engine.Frame(); break;
            case "pick": Find(path).GetComponent<ComboBox>().OnItemClicked(int.Parse(arg)); Engine.Frame(); break;
            case "scroll":
                var content = Find(path).GetComponent<ScrollRect>().content;
                content.localPosition = new Vector3(content.localPosition.x, Number(arg));
                Engine.Frame();
                break;
            case "key":
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), rest, true);
                Input.SetKey(key, true);
                Engine.Frame();
                Input.SetKey(key, false);
                break;
            case "text": Console.WriteLine(rest + ": " + Find(rest).GetComponent<Text>().text.Replace("\r", "").Replace("\n", "\\n")); break;
            case "size": var size = Find(rest).GetComponent<RectTransform>().sizeDelta; Console.WriteLine(rest + ": " + size.x + "x" + size.y); break;
            case "find": Console.WriteLine(rest + ": " + (GameObject.Find(rest) != null ? "found" : "missing")); break;
            case "scene": Console.WriteLine("scene is " + Application.loadedLevelName); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(rest)); break;
            case "pause": Engine.Pause(); break;
            case "quit": Engine.Quit(); break;
            default: throw new ArgumentException("unknown command");
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.Quitting; i++) Engine.Frame();
    }

    static GameObject Find(string path)
    {
        var go = GameObject.Find(path);
        if (go == null) throw new ArgumentException("no object " + path);
        return go;
    }

    /// <summary>A touch on an object, its 2D collider above all: pressed at its centre, moved by
    /// dx and held there a frame, as a swipe is, released.</summary>
    static void Tap(GameObject target, float dx)
    {
        var c = target.GetComponent<Collider2D>();
        var at = c != null ? c.bounds.center : target.transform.position;
        Input.Press(at, false, target);
        Engine.Frame();
        if (dx != 0)
        {
            Input.Move(at + new Vector3(dx, 0));
            Engine.Frame();
            Engine.Frame();
        }
        Input.Release();
        Engine.Frame();
    }

    /// <summary>A press on a UI element: its pointer handlers and its button, held for seconds.</summary>
    static void Click(GameObject target, float seconds)
    {
        Input.Press(Nowhere, true);
        foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(null));
        Engine.Frame();
        Frames((int)Math.Ceiling(seconds / Engine.Step - 1e-3));
        Input.Release();
        foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData(null));
        var button = target.GetComponent<Button>();
        if (button != null && button.interactable && target.activeInHierarchy) button.onClick.Invoke();
        Engine.Frame();
    }
}
