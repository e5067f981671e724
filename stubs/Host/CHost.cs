// The start (stands in for the Unity player): builds the scenes the game expects, runs frames, and
// carries out the typed commands (tap, hold, type, key, wait, show, quit) on the running scene.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class CHost
{
    // About one second of frames after each command.
    public const float SECONDS_PER_COMMAND = 1.0f;

    public bool quit_requested { get; private set; }

    // The game server stand-in this run talks to.
    public CGameServer server { get; private set; }

    // A new run of the game: scene "intro", as the first scene held. The server stand-in listens on
    // this machine.
    public static CHost start()
    {
        SceneRunner.reset();
        CHost host = new CHost();
        host.server = new CGameServer();
        SceneRunner.on_frame = host.server.update;
        SceneRunner.scene_builder = build_scene;
        SceneRunner.load_level("intro");
        return host;
    }

    static void build_scene(string name)
    {
        switch (name)
        {
            case "intro":
                new GameObject("intro").AddComponent<CIntroUI>();
                break;
            case "main":
                GameObject network = new GameObject("network");
                network.AddComponent<CPhotonClientNet>();
                CNetworkManager network_manager = network.AddComponent<CNetworkManager>();
                // the build's server address points at this machine
                network_manager.ServerAddress[network_manager.server_type] = "127.0.0.1";
                GameObject main = new GameObject("main");
                main.AddComponent<CDownloadManager>();
                main.AddComponent<CNetworkStateChecker>();
                main.AddComponent<CGameMain>();
                GameObject main_camera = new GameObject("Main Camera");
                main_camera.tag = "MainCamera";
                main_camera.AddComponent<Camera>();
                main_camera.AddComponent<CSmoothFollow>();
                break;
        }
    }

    // Runs one typed command, then about a second of frames; returns what it prints.
    public string execute(string line)
    {
        string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        StringBuilder output = new StringBuilder();
        switch (words[0])
        {
            case "tap":
            case "hold":
                tap(words, output);
                break;
            case "type":
                type(words, output);
                break;
            case "wait":
                float seconds;
                if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                {
                    output.AppendLine("usage: wait SECONDS");
                    return output.ToString();
                }
                SceneRunner.run_seconds(seconds);
                return output.ToString();
            case "show":
                show(output);
                return output.ToString();
            case "key":
                KeyCode key;
                if (words.Length < 2 || !Enum.TryParse(words[1], out key))
                {
                    output.AppendLine("usage: key KEYNAME (e.g. key Escape)");
                    return output.ToString();
                }
                Input.press_key(key);
                break;
            case "quit":
                quit_requested = true;
                return output.ToString();
            default:
                output.AppendLine("unknown command: " + words[0] + " (tap PATH, hold PATH SECONDS, type PATH TEXT, key KEYNAME, wait SECONDS, show, quit)");
                return output.ToString();
        }
        SceneRunner.run_seconds(SECONDS_PER_COMMAND);
        return output.ToString();
    }

    // The object at PATH (names from a UI root), if it is there; nothing is made on the way.
    public static GameObject find(string path)
    {
        string[] names = path.Split('/');
        int root_nth = nth(ref names[0]);
        foreach (GameObject root in SceneRunner.root_objects)
        {
            if (root.name != names[0] || root == null || --root_nth > 0) continue;
            Transform current = root.transform;
            for (int i = 1; i < names.Length && current != null; ++i)
            {
                int child_nth = nth(ref names[i]);
                Transform next = null;
                foreach (Transform child in current) if (child.name == names[i] && child != null && --child_nth == 0) { next = child; break; }
                current = next;
            }
            if (current != null) return current.gameObject;
        }
        return null;
    }

    // "name#N" in a path: the N-th object of that name (from 1), for objects made from one prefab
    static int nth(ref string name)
    {
        string[] parts = name.Split('#');
        name = parts[0];
        return parts.Length > 1 ? int.Parse(parts[1]) : 1;
    }

    static GameObject find_active(string[] words, StringBuilder output)
    {
        if (words.Length < 2)
        {
            output.AppendLine("usage: " + words[0] + " PATH");
            return null;
        }
        GameObject target = find(words[1]);
        if (target == null) output.AppendLine("no object at " + words[1]);
        else if (!target.activeInHierarchy) output.AppendLine(words[1] + " is not active");
        else return target;
        return null;
    }

    // The touch that NGUI's UICamera turns into OnPress(true), OnPress(false) and OnClick; `hold PATH SECONDS`
    // keeps the finger on the object that long before it lets go.
    static void tap(string[] words, StringBuilder output)
    {
        GameObject target = find_active(words, output);
        if (target == null) return;
        // a switched-off collider takes no touch
        if (Array.Exists(target.GetComponents<Collider>(), c => !c.enabled)) { output.AppendLine(words[1] + " takes no touch"); return; }
        UICamera.lastHit = new RaycastHit { collider = target.GetComponent<Collider>() };
        target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        if (words[0] == "hold") SceneRunner.run_seconds(words.Length > 2 ? float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture) : 0);
        target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Input.press_mouse();
    }

    static void type(string[] words, StringBuilder output)
    {
        GameObject target = find_active(words, output);
        if (target == null) return;
        UIInput input = target.GetComponent<UIInput>();
        if (input == null) output.AppendLine("no input at " + words[1]);
        else input.text = words.Length > 2 ? words[2] : "";
    }

    // The renderer's stand-in: every active UI root (and copy of one) and its active children, with what they show.
    static void show(StringBuilder output)
    {
        output.AppendLine("scene " + SceneRunner.loaded_level);
        foreach (GameObject root in SceneRunner.root_objects)
        {
            if (root.activeInHierarchy && Enum.IsDefined(typeof(UISTATE), root.name.Replace("(Clone)", ""))) show(root, 0, output);
        }
    }

    static void show(GameObject go, int depth, StringBuilder output)
    {
        output.Append(new string(' ', depth * 2)).Append(go.name);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is UILabel) output.Append(" \"").Append(((UILabel)c).text).Append('"');
            else if (c is UISprite && ((UISprite)c).spriteName != "") output.Append(" [").Append(((UISprite)c).spriteName).Append(']');
            else if (c is UIInput) output.Append(" input \"").Append(((UIInput)c).text).Append('"');
            else if (c is UISlider) output.Append(" slider ").Append(((UISlider)c).sliderValue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        }
        output.AppendLine();
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.activeSelf) show(child.gameObject, depth + 1, output);
        }
    }
}
