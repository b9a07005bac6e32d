// Stands in for the Unity player: builds the scene's GameApp, runs frames and feeds stdin input to the UI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        for (int i = 0; i < args.Length - 1; i++)
        {
            if (args[i] == "--data")
            {
                Directory.CreateDirectory(args[i + 1]);
                Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
            }
        }
        new GameObject("GameApp").AddComponent<GameApp>();
        PlayerLoop.RunFrame(1 / 30f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            if (parts[0] == "quit")
            {
                break;
            }
            try
            {
                Run(parts);
            }
            catch (Exception e)
            {
                Console.WriteLine("exception: " + e);
            }
        }
    }

    private static void Run(string[] parts)
    {
        string cmd = parts[0];
        if (cmd == "tree")
        {
            foreach (var root in PlayerLoop.Roots.ToArray())
            {
                PrintTree(root.transform, 0);
            }
            return;
        }
        if (parts.Length < 2)
        {
            Console.WriteLine("unknown command " + string.Join(" ", parts));
            return;
        }
        if (cmd == "frames")
        {
            int n = int.Parse(parts[1]);
            for (int i = 0; i < n; i++)
            {
                PlayerLoop.RunFrame(1 / 30f);
            }
            return;
        }
        string path = parts[1];
        GameObject go = Find(path, cmd == "active");
        if (go == null)
        {
            Console.WriteLine("no object " + path);
            return;
        }
        switch (cmd)
        {
            case "click":
                var button = go.GetComponent<Button>();
                if (button == null || !button.interactable)
                {
                    Console.WriteLine(button == null ? "no button " + path : path + " is not interactable");
                    break;
                }
                button.onClick.Invoke();
                break;
            case "toggle":
                go.GetComponent<Toggle>().isOn = true;
                break;
            case "type":
                go.GetComponent<InputField>().text = parts.Length > 2 ? parts[2] : "";
                break;
            case "drag":
                float dx = float.Parse(parts[2], CultureInfo.InvariantCulture);
                foreach (var handler in go.GetComponents<IDragHandler>())
                {
                    handler.OnDrag(new PointerEventData { delta = new Vector2(dx, 0) });
                }
                break;
            case "text":
                var text = go.GetComponent<Text>();
                var input = go.GetComponent<InputField>();
                Console.WriteLine(path + " = " + (text != null ? text.text : input != null ? input.text : ""));
                break;
            case "active":
                Console.WriteLine(path + " = " + (go.activeInHierarchy ? "true" : "false"));
                break;
            default:
                Console.WriteLine("unknown command " + cmd);
                break;
        }
    }

    private static int skip;

    private static GameObject Find(string path, bool includeInactive)
    {
        string[] at = path.Split('#');
        skip = at.Length > 1 ? int.Parse(at[1]) : 0;
        string[] want = at[0].Split('/');
        foreach (var root in PlayerLoop.Roots.ToArray())
        {
            var found = Find(root.transform, new List<string>(), want, includeInactive);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static GameObject Find(Transform t, List<string> names, string[] want, bool includeInactive)
    {
        if (!includeInactive && !t.gameObject.activeSelf)
        {
            return null;
        }
        names.Add(t.gameObject.name);
        if (EndsWith(names, want) && skip-- == 0)
        {
            return t.gameObject;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            var found = Find(t.GetChild(i), names, want, includeInactive);
            if (found != null)
            {
                return found;
            }
        }
        names.RemoveAt(names.Count - 1);
        return null;
    }

    private static bool EndsWith(List<string> names, string[] want)
    {
        if (want.Length > names.Count)
        {
            return false;
        }
        for (int i = 0; i < want.Length; i++)
        {
            if (names[names.Count - want.Length + i] != want[i])
            {
                return false;
            }
        }
        return true;
    }

    private static void PrintTree(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        var names = new List<string>();
        foreach (var c in t.gameObject.GetComponents<Component>())
        {
            names.Add(c.GetType().Name);
        }
        Console.WriteLine(new string(' ', depth * 2) + t.gameObject.name + " [" + string.Join(", ", names) + "]");
        for (int i = 0; i < t.childCount; i++)
        {
            PrintTree(t.GetChild(i), depth + 1);
        }
    }
}
