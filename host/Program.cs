// The start: runs the game's frames and lets a person play through typed lines.
//   Class.Method [arguments]   calls that public method on the active object of that class (what a tap on its button does)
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
using Object = UnityEngine.Object;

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
        int dot = words[0].LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("Class.Method [arguments] or wait N");
        string className = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
        Type type = typeof(UImgr).Assembly.GetType(className) ?? throw new ArgumentException("no class " + className);
        string[] args = words.Skip(1).ToArray();
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == methodName && args.Length <= m.GetParameters().Length
                && m.GetParameters().Skip(args.Length).All(p => p.IsOptional))
            ?? throw new ArgumentException("no method " + words[0] + " with " + args.Length + " arguments");
        object target = null;
        if (!method.IsStatic)
        {
            target = Object.FindObjectOfType(type);
            if (target == null) throw new ArgumentException("no active " + className);
        }
        ParameterInfo[] ps = method.GetParameters();
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
            values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
        method.Invoke(target, values);
        EngineLoop.Frame();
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
