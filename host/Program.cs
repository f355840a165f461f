// The start: runs the game's frames and lets a person play through typed lines.
//   Class.Method [argument]    a tap on an active button whose view binds it to that handler (with that argument);
//                              nothing else is reached: callbacks, hidden buttons and unbound methods are refused
//   Class@Object.Method [...]  the same on the one of them whose object (or the object whose handler it runs) has that
//                              name, or on the N-th of them on the screen for a number N from 0 (a cell of a strip)
//   type TEXT                  writes TEXT into the active input field
//   drag [NAME] DX             drags one finger DX pixels across the shown EventTrigger: the topmost (last on the
//                              screen), or the one whose object has that name, or the N-th; down, one move, up
//   wait N                     runs N seconds of frames
// After each line it prints the active panels with their visible texts; log lines print as they come.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // as on the device, quitting the game (its exit button) ends the program
        Application.quitting += () => Environment.Exit(0);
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
        if (words[0] == "drag" && words.Length > 1)
        {
            Drag(words.Length > 2 ? words[1] : null, float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture), line);
            return;
        }
        int dot = words[0].LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("Class.Method [argument], Class@Object.Method [argument], type TEXT, drag [NAME] DX or wait N");
        string className = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1), objectName = null;
        int at = className.IndexOf('@');
        if (at >= 0)
        {
            objectName = className.Substring(at + 1);
            className = className.Substring(0, at);
        }
        string argument = words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : null;
        // the active buttons bound to that handler (with that argument), in screen order
        List<Button> found = UiObjects(typeof(Button)).Cast<Button>()
            .Where(b => b.enabled && b.onClick.Runs(className + "." + methodName) && (argument == null || b.onClick.m_argument == argument)
                && Shown(b.transform)).ToList();
        // the one whose object (or the object whose handler it runs) has that name, or the N-th of them (from 0)
        int place;
        Button button = objectName == null ? found.FirstOrDefault()
            : found.FirstOrDefault(b => b.name == objectName || (b.onClick.GetPersistentEventCount() > 0
                && ((Component)b.onClick.GetPersistentTarget(0))?.name == objectName))
            ?? (int.TryParse(objectName, out place) && place >= 0 && place < found.Count ? found[place] : null);
        if (button == null) throw new ArgumentException("no button " + line + " on the screen");
        button.onClick.Invoke();
        EngineLoop.Frame();
    }

    /// <summary>One finger down on the middle of the shown trigger (the topmost, or by its object's name, or the N-th), a
    /// move of DX pixels to the right, up; a frame after each.</summary>
    static void Drag(string objectName, float dx, string line)
    {
        List<EventTrigger> found = UiObjects(typeof(EventTrigger)).Cast<EventTrigger>().Where(t => t.enabled && Shown(t.transform)).ToList();
        int place;
        EventTrigger trigger = objectName == null ? found.LastOrDefault() : found.FirstOrDefault(t => t.name == objectName)
            ?? (int.TryParse(objectName, out place) && place >= 0 && place < found.Count ? found[place] : null);
        if (trigger == null) throw new ArgumentException("nothing to " + line + " on the screen");
        Vector2 at = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        Input.FingerDown(trigger, at);
        EngineLoop.Frame();
        Input.FingerMove(new Vector2(at.x + dx, at.y));
        EngineLoop.Frame();
        Input.FingerUp();
        EngineLoop.Frame();
    }

    /// <summary>Not shrunk to nothing (the way a menu folds its buttons away), and its centre on the UI's 1280×720 screen
    /// around its root (a button moved off it is hidden).</summary>
    static bool Shown(Transform t)
    {
        Vector3 centre = t.position;
        for (; t != null; t = t.parent)
        {
            if (t.localScale.x == 0 || t.localScale.y == 0) return false;
            if (t.parent == null) centre -= t.position;
        }
        return Mathf.Abs(centre.x) <= 640 && Mathf.Abs(centre.y) <= 360;
    }

    /// <summary>The active components of the type in the scene, in screen order.</summary>
    static IEnumerable<Component> UiObjects(Type type)
    {
        return SceneManager.GetActiveScene().GetRootGameObjects()
            .SelectMany(root => root.GetComponentsInChildren<Component>())
            .Where(c => type.IsInstanceOfType(c));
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
