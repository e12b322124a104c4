// The Unity player's part: starts the first scene (a GameObject with Main), runs frames, and plays lines from standard
// input as the player's touches: `Type.Method args`, `Type@object.Method args`, `Type#N.Method args`, `Type@object#N.Method args`, `key NAME`, `tap`,
// `wait seconds`. After each line it prints the new log lines and the on-screen texts that changed (`path: text`). At the end
// of input the app closes as on a phone: it goes to the background and quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    static void Main()
    {
        new GameObject("Main").AddComponent<global::Main>();
        EngineLoop.Run(1f);
        Report();
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("! " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message); }
            Report();
        }
        if (!Application.isQuitting) { EngineLoop.Pause(true); Application.Quit(); EngineLoop.Run(0f); Report(); }
        Console.WriteLine("(quit)");
    }

    static void Do(string line)
    {
        var args = Regex.Matches(line, "\"((?:[^\"\\\\]|\\\\.)*)\"|(\\S+)").Select(m => m.Groups[1].Success ? Regex.Unescape(m.Groups[1].Value) : m.Groups[2].Value).ToList();
        var head = args[0]; args.RemoveAt(0);
        if (head == "wait") { EngineLoop.Run(float.Parse(args[0], inv)); return; }
        // A key press or a tap on the screen is down for one frame, as Input reads it.
        if (head == "key") { Input.keysDown.Add(Enum.Parse<KeyCode>(args[0], true)); EngineLoop.Run(0f); return; }
        if (head == "tap") { Input.mouseDown.Add(0); EngineLoop.Run(0f); return; }
        int dot = head.LastIndexOf('.');
        if (dot < 0) throw new Exception("expected Type.Method, Type@name.Method, key NAME, tap or wait N");
        string target = head.Substring(0, dot), method = head.Substring(dot + 1);
        // `#N`: the N-th (from 1) of the active matches, in hierarchy order.
        int hash = target.LastIndexOf('#'), nth = hash < 0 ? 1 : int.Parse(target.Substring(hash + 1));
        string pick = hash < 0 ? target : target.Remove(hash), type = pick.Split('@')[0], obj = pick.Contains("@") ? pick.Substring(pick.IndexOf('@') + 1) : null;
        var comp = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(r => r.transform.parent == null && r.activeInHierarchy)
            .SelectMany(r => r.GetComponentsInChildren<Component>()).Where(c => IsA(c.GetType(), type) && (obj == null || c.gameObject.name == obj))
            .Skip(nth - 1).FirstOrDefault() ?? throw new Exception("no active " + target);
        // No line calls the save or the tester's tools directly (nor passes a purchase that way); their buttons are
        // pressed with `Button@name.OnPointerClick`.
        if (comp.transform.root.name == "player" || comp.transform.root.name == "godmod") throw new Exception("no button reaches " + target);
        foreach (var m in comp.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == method))
        {
            var ps = m.GetParameters();
            if (args.Count > ps.Length || args.Count < ps.Count(p => !p.IsOptional && !Touch(p.ParameterType))) continue;
            object[] vals;
            try { vals = ps.Select((p, i) => i < args.Count && args[i] != "-" ? Arg(args[i], p.ParameterType) : Touch(p.ParameterType) ? new PointerEventData(null) : p.DefaultValue).ToArray(); }
            catch (Exception) { continue; }
            var r = m.Invoke(comp, vals);
            if (m.ReturnType != typeof(void)) Console.WriteLine("= " + (r is Object o && o ? o.name : r));
            EngineLoop.Run(0f); // one frame: taps reach the game at a player's pace
            return;
        }
        throw new Exception("no method " + type + "." + method + " taking " + args.Count + " argument(s) like these");
    }

    // A pointer handler's event data, left out or typed as `-`, is a plain touch.
    static bool Touch(Type t) { return t.IsAssignableFrom(typeof(PointerEventData)) && t != typeof(object); }

    static bool IsA(Type t, string name) { for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true; return false; }

    static object Arg(string s, Type t)
    {
        if (t == typeof(string) || t == typeof(object)) return s;
        if (t == typeof(bool)) return bool.Parse(s);
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(double.Parse(s, inv), t, inv);
        if (typeof(Object).IsAssignableFrom(t))
            return Resources.FindObjectsOfTypeAll(t).OrderBy(o => o is Component c && c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault(o => o.name == s)
                ?? Resources.Load(s, t) ?? throw new Exception("no " + t.Name + " named " + s);
        var op = t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType.IsPrimitive);
        if (op != null) return op.Invoke(null, new[] { Arg(s, op.GetParameters()[0].ParameterType) });
        throw new Exception("can't pass " + s + " as " + t.Name);
    }

    static void Report()
    {
        // The same message repeated frame after frame is printed once with its count; exceptions with their top frame.
        foreach (var g in Debug.TakeLog().Select(l => string.Join("\n", l.Split('\n').Take(l.StartsWith("[exception]") ? 2 : int.MaxValue))).GroupBy(l => l))
            Console.WriteLine(g.Key + (g.Count() > 1 ? " (x" + g.Count() + ")" : ""));
        foreach (Text t in Resources.FindObjectsOfTypeAll(typeof(Text)))
        {
            if (!t.isActiveAndEnabled || (shown.TryGetValue(t, out var old) ? old == t.text : string.IsNullOrEmpty(t.text))) continue;
            shown[t] = t.text;
            var path = t.name;
            for (var p = t.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
            Console.WriteLine(path + ": " + (t.text ?? "").Replace("\n", "\\n"));
        }
    }
}
