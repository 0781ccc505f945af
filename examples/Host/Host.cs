using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the game: loads the menu scene, runs the frames and passes typed
/// taps and input, one command a line, until the input ends. After each command it prints what a
/// player would see.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        View.Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            View.Print();
        }
    }

    /// <summary>Registers the scenes, loads the menu on a phone's screen and plays its first frame.</summary>
    public static void Start()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Screen.dpi = 440;
        Engine.Scenes[MenuScene.Name] = MenuScene.Build;
        Engine.Scenes[RaceScene.Name] = RaceScene.Build;
        Engine.Load(MenuScene.Name);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command: a ButtonsNotifier method's name taps that button; "press NAME" presses a
    /// CrossPlatformInput button; "axis NAME VALUE" sets an input axis; "wait SECONDS" plays that
    /// long; "set OBJECT FIELD VALUE" sets a component's public field. Each plays at least a frame.
    /// </summary>
    public static void Run(string command)
    {
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                Engine.Play(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "press":
                CrossPlatformInput.SetButtonDown(words[1]);
                break;
            case "axis":
                CrossPlatformInput.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "set":
                Set(words[1], words[2], string.Join(" ", words.Skip(3)));
                break;
            default:
                Tap(words[0]);
                break;
        }
        Engine.Frame();
    }

    static void Tap(string method)
    {
        ButtonsNotifier menu = Find<ButtonsNotifier>();
        MethodInfo tap = typeof(ButtonsNotifier).GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
        if (menu == null || tap == null) throw new ArgumentException("no button " + method + " in this scene");
        tap.Invoke(menu, null);
    }

    static void Set(string objectName, string fieldName, string value)
    {
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == objectName)
            ?? (objectName == "Shared" ? Shared.Instance.gameObject : null);
        if (go == null) throw new ArgumentException("no object " + objectName);
        foreach (Component c in go.GetComponents<Component>())
        {
            FieldInfo field = c.GetType().GetField(fieldName);
            if (field == null) continue;
            field.SetValue(c, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
            return;
        }
        throw new ArgumentException(objectName + " has no field " + fieldName);
    }

    public static T Find<T>() where T : Component
    {
        foreach (GameObject go in Engine.Objects)
            if (go.GetComponent<T>() is T found) return found;
        return null;
    }
}
