using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using TELVOZO.Win32;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part: builds in code what the scene would hold, wires its UI as the
/// scene does, runs a frame for each line of the user's input and shows the scene as text.
/// </summary>
public class PlayerScene
{
    /// <summary>
    /// The scene's buttons by name, each with the handler that its OnClick calls.
    /// </summary>
    public readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    public PlayerScene(string dataFolder)
    {
        PlayerLoop.Clear();
        Application.dataPath = dataFolder;
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -500);
        new GameObject("Directional Light");
        new GameObject("Origin");

        // The toggles are off at load, so the scripts' own isOn = true in Start calls their handlers.
        var originAndAxes = new GameObject("OriginAndAxes").AddComponent<Toggle>();
        var incidentDirection = new GameObject("IncidentDirection").AddComponent<Toggle>();
        var incidentArea = new GameObject("IncidentArea").AddComponent<Toggle>();
        var unitCell = new GameObject("UnitCell").AddComponent<Toggle>();
        var sliderTheta = new GameObject("SliderTheta").AddComponent<Slider>();
        sliderTheta.maxValue = 180;
        var sliderPhi = new GameObject("SliderPhi").AddComponent<Slider>();
        sliderPhi.maxValue = 360;
        new GameObject("TextAngle").AddComponent<Text>();
        new GameObject("Text1").AddComponent<Text>();

        var cameraControll = new GameObject("CameraRotationControl").AddComponent<CameraControll>();
        // scatstdata starts first: scatdat's Start switches IncidentArea on, which reads scat_st.dat
        // into the arrays that scatstdata's Start makes.
        var scatStData = new GameObject("ScatStData").AddComponent<scatstdata>();
        var scatData = new GameObject("ScatData").AddComponent<scatdat>();
        var displayAxes = new GameObject("DisplayAxes").AddComponent<DisplayAxes>();
        var fileTest = new GameObject("FileTest").AddComponent<FileTest>();
        var buttonON = new GameObject("ButtonON").AddComponent<ButtonON>();
        var buttonScript = new GameObject("ButtonScript").AddComponent<ButtonScript>();
        var player = new GameObject("Player");
        player.AddComponent<NewBehaviourScript>().movementSpeed = 1;
        var playerEye = new GameObject("PlayerEye");
        playerEye.transform.parent = player.transform;
        playerEye.AddComponent<CameraGuriguri>();

        originAndAxes.onValueChanged.AddListener(on => displayAxes.ChangedCheckButton());
        incidentDirection.onValueChanged.AddListener(on => scatData.SetIncidentDirection());
        incidentArea.onValueChanged.AddListener(on => scatStData.ChangedCheckButton());
        unitCell.onValueChanged.AddListener(on => scatStData.UnitCellButton());
        sliderTheta.onValueChanged.AddListener(cameraControll.SliderControl);
        sliderPhi.onValueChanged.AddListener(cameraControll.SliderControl);
        buttons["reset"] = buttonON.OnClick;
        buttons["file"] = fileTest.OnClick;
        buttons["open"] = fileTest.OpenPDBfile;
        buttons["clear"] = fileTest.ClearPDBmodel;
        buttons["read"] = scatData.SetIncidentArea;
        buttons["button"] = buttonScript.OnClick;
        Frame();
    }

    /// <summary>
    /// Takes one line of the user's input, then runs one frame; input state lasts that frame.
    /// </summary>
    public void Input(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        UnityEngine.Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "toggle" when words.Length == 3 && Find<Toggle>(words[1]) != null:
                    Find<Toggle>(words[1]).isOn = words[2] == "on";
                    break;
                case "slider" when words.Length == 3 && Find<Slider>(words[1]) != null:
                    Find<Slider>(words[1]).value = Number(words[2]);
                    break;
                case "click" when words.Length == 2 && buttons.ContainsKey(words[1]):
                    buttons[words[1]]();
                    break;
                case "drag" when words.Length == 3 || words.Length == 5:
                    UnityEngine.Input.mouseButtons.Add(0);
                    if (words.Length == 5)
                    {
                        UnityEngine.Input.mousePosition = new Vector3(Number(words[3]), Number(words[4]), 0);
                    }
                    MoveMouse(words);
                    break;
                case "mouse" when words.Length == 3:
                    MoveMouse(words);
                    break;
                case "scroll" when words.Length == 2:
                    UnityEngine.Input.axes["Mouse ScrollWheel"] = Number(words[1]);
                    break;
                case "key" when words.Length == 2 && (words[1] == "W" || words[1] == "S"):
                    UnityEngine.Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "show":
                    Console.Write(Show(words.Length == 1 ? null : string.Join(" ", words, 1, words.Length - 1)));
                    break;
                case "windows" when words.Length == 1:
                    ListWindows();
                    break;
                default:
                    Console.WriteLine("unknown input: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            // As in Unity, an exception in a handler is logged and the player goes on.
            Console.WriteLine(e.Message);
        }
        Frame();
    }

    public void Frame()
    {
        PlayerLoop.Frame();
        UnityEngine.Input.mouseButtons.Clear();
        UnityEngine.Input.axes.Clear();
        UnityEngine.Input.keys.Clear();
    }

    /// <summary>
    /// The whole scene, or the object of that name, each object indented under its parent with its
    /// world pose, scale and what its components hold.
    /// </summary>
    public string Show(string name)
    {
        var text = new StringBuilder();
        if (name == null)
        {
            PlayerLoop.GetRootGameObjects().ForEach(root => Describe(root.transform, "", text));
        }
        else if (GameObject.Find(name) != null)
        {
            Describe(GameObject.Find(name).transform, "", text);
        }
        else
        {
            text.AppendLine("no object " + name);
        }
        return text.ToString();
    }

    static void Describe(Transform transform, string indent, StringBuilder text)
    {
        text.Append(indent + transform.gameObject.name + "  position " + transform.position
            + "  rotation " + transform.eulerAngles + "  scale " + transform.localScale);
        foreach (var component in transform.gameObject.GetComponents<Component>())
        {
            switch (component)
            {
                case Renderer renderer:
                    text.Append("  material " + renderer.material.color);
                    break;
                case Text label:
                    text.Append("  text \"" + label.text + "\"");
                    break;
                case TextMesh label:
                    text.Append("  text \"" + label.text + "\"");
                    break;
                case TextMeshPro label:
                    text.Append("  text \"" + label.text + "\"");
                    break;
                case Toggle toggle:
                    text.Append("  isOn " + toggle.isOn);
                    break;
                case Slider slider:
                    text.Append("  value " + slider.value);
                    break;
                case Camera camera:
                    text.Append("  orthographicSize " + camera.orthographicSize);
                    break;
                case MonoBehaviour behaviour:
                    text.Append("  " + behaviour.GetType().Name);
                    break;
            }
        }
        text.AppendLine();
        for (int i = 0; i < transform.childCount; i++)
        {
            Describe(transform.GetChild(i), indent + "  ", text);
        }
    }

    static T Find<T>(string name) => GameObject.Find(name) == null ? default : GameObject.Find(name).GetComponent<T>();

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void MoveMouse(string[] words)
    {
        UnityEngine.Input.axes["Mouse X"] = Number(words[1]);
        UnityEngine.Input.axes["Mouse Y"] = Number(words[2]);
    }

    /// <summary>
    /// Records a window in the user32 stand-in; the one call it has that Windows' user32 lacks.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern IntPtr OpenWindow(uint thread, [MarshalAs(UnmanagedType.LPUTF8Str)] string className,
        [MarshalAs(UnmanagedType.LPWStr)] string title, int left, int top, int right, int bottom, bool visible);

    /// <summary>
    /// Opens the player's window for the thread that runs the scene, as the Unity player does at
    /// start.
    /// </summary>
    public static IntPtr OpenPlayerWindow()
    {
        return OpenWindow(ThreadId, "UnityWndClass", "Program", 0, 0, Screen.width, Screen.height, true);
    }

    /// <summary>
    /// The thread that runs the scene, as the user32 stand-in knows it.
    /// </summary>
    public static uint ThreadId => (uint)Environment.CurrentManagedThreadId;

    static void ListWindows()
    {
        Window.EnumThreadWindows(ThreadId, (hwnd, lParam) =>
        {
            Window.GetWindowRect(hwnd, out RECT rect);
            Console.WriteLine("0x" + hwnd.ToString("x") + "  class " + Window.GetClassName(hwnd) + "  title \""
                + Window.GetWindowText(hwnd) + "\"  rect " + rect + "  visible " + Window.IsWindowVisible(hwnd));
            return true;
        }, IntPtr.Zero);
    }
}
