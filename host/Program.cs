// The start: runs the game's frames and lets a person play through typed lines.
//   Class.Method [arguments]   a tap: calls that public handler on the active object of that class that lies on or
//                              under a UI panel (what a tap on its button does); nothing else is reached
//   Class@Object.Method [...]  the same on the one of them whose object has that name, or on the N-th of them on the
//                              screen for a number N from 0 (one of several buttons, e.g. a cell of a strip)
//   type TEXT                  writes TEXT into the active input field
//   wait N                     runs N seconds of frames
// After each line it prints the active panels with their visible texts; log lines print as they come.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Boot.Start();
        EngineLoop.Step(3f);
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + (e.InnerException ?? e).Message);
            }
            PrintScreen();
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait")
        {
            EngineLoop.Step(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        if (words[0] == "type")
        {
            InputField field = (InputField)UiObjects(typeof(InputField)).FirstOrDefault() ?? throw new ArgumentException("no active input field");
            field.text = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
            EngineLoop.Frame();
            return;
        }
        int dot = words[0].LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("Class.Method [arguments], Class@Object.Method [arguments], type TEXT or wait N");
        string className = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1), objectName = null;
        int at = className.IndexOf('@');
        if (at >= 0)
        {
            objectName = className.Substring(at + 1);
            className = className.Substring(0, at);
        }
        Type type = typeof(UImgr).Assembly.GetType(className) ?? throw new ArgumentException("no class " + className);
        string[] args = words.Skip(1).ToArray();
        // a handler of the game's own code; property setters are no buttons
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && !m.IsSpecialName && m.DeclaringType.Assembly == type.Assembly
                && args.Length <= m.GetParameters().Length && m.GetParameters().Skip(args.Length).All(p => p.IsOptional))
            ?? throw new ArgumentException("no handler " + words[0] + " with " + args.Length + " arguments");
        // the one of that name, or the N-th of them on the screen (from 0; the cells of a strip share one name)
        List<Component> found = UiObjects(type).ToList();
        int place;
        Component target = objectName == null ? found.FirstOrDefault() : found.FirstOrDefault(c => c.name == objectName)
            ?? (int.TryParse(objectName, out place) && place >= 0 && place < found.Count ? found[place] : null);
        if (target == null) throw new ArgumentException("no active " + className + (objectName == null ? "" : "@" + objectName) + " on a panel");
        ParameterInfo[] ps = method.GetParameters();
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
            values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
        method.Invoke(target, values);
        EngineLoop.Frame();
    }

    /// <summary>The active components of the type that lie on or under a UI panel, in screen order.</summary>
    static IEnumerable<Component> UiObjects(Type type)
    {
        return SceneManager.GetActiveScene().GetRootGameObjects()
            .SelectMany(root => root.GetComponentsInChildren<Component>())
            .Where(c => type.IsInstanceOfType(c) && NearestPanel(c.transform) != null);
    }

    static object Convert(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(string)) return text;
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The active panels and, under each, its visible texts.</summary>
    public static string Screen()
    {
        List<string> lines = new List<string>();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            if (!root.activeInHierarchy) continue;
            foreach (UIPanelBase panel in root.GetComponentsInChildren<UIPanelBase>())
            {
                List<string> texts = panel.GetComponentsInChildren<Text>()
                    .Where(t => t.enabled && !string.IsNullOrEmpty(t.text) && NearestPanel(t.transform) == panel)
                    .Select(t => t.text.Replace("\n", " ")).ToList();
                lines.Add("[" + panel.GetType().Name + "] " + string.Join(" | ", texts));
            }
        }
        return string.Join("\n", lines);
    }

    static void PrintScreen()
    {
        Console.WriteLine("== screen ==");
        Console.WriteLine(Screen());
    }

    static UIPanelBase NearestPanel(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            UIPanelBase panel = t.GetComponent<UIPanelBase>();
            if (panel != null) return panel;
        }
        return null;
    }
}
