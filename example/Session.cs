/*
 * Drives a built game scene from typed commands and reports what a player would read. Open clears
 * the host, points the persistent data path at the data folder, seeds Unity's random if asked, and
 * builds the scene between BeginLoad and EndLoad. Do splits a verb from its arguments, hands them
 * to one command handler, then collects and steps one CommandFrame. Commands, Collect and the
 * unknown-verb reply all add lines to one shared output buffer, which Flush joins and empties, so
 * each returned string holds only what appeared since the previous one. Objects are looked up by
 * name in depth-first scene order, and lookups prefer things under the current tile.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One run of the game as the host drives it: the scene built and woken, then one typed command at
/// a time, each followed by a frame. Do returns what the player reads after it: the new lines of the
/// story log, the new tips and what show prints.
/// </summary>
public class Session
{
    /// <summary>The frame that follows every command.</summary>
    public const float CommandFrame = 0.02f;
    /// <summary>The frames that wait runs (the last one shorter, to end on the time asked).</summary>
    public const float WaitFrame = 0.5f;

    /// <summary>
    /// Set in Open; Collect reads its tip anchor and FindObject reads its thingsparent.
    /// </summary>
    SceneBuilder scene;
    /// <summary>
    /// Each log Text mapped to its text at the last Collect; starting at the empty string makes
    /// everything written while the scene wakes count as new.
    /// </summary>
    readonly Dictionary<Text, string> logs = new Dictionary<Text, string>();
    /// <summary>
    /// Tips are compared by reference, so each Tip object is reported once for the whole session
    /// even if it stays under the anchor for many frames.
    /// </summary>
    readonly HashSet<object> seenTips = new HashSet<object>(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Filled by the commands and by Collect, emptied only by Flush.
    /// </summary>
    readonly List<string> output = new List<string>();

    /// <summary>What the player reads once the scene has loaded and run its first frame.</summary>
    public string Opening { get; private set; }

    public static Session Open(string dataDir, int? seed)
    {
        SceneHost.Clear();
        Directory.CreateDirectory(dataDir);
        // Set before the scene is built, so scripts that use the path while loading already see
        // dataDir.
        Application.persistentDataPath = dataDir;
        // Without a seed Unity's random state is left untouched, so rolled values can differ
        // between runs.
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        Session s = new Session();
        SceneHost.BeginLoad();
        s.scene = SceneBuilder.Build();
        // The baselines are registered before EndLoad so that whatever the waking scripts write to
        // the logs is still reported.
        foreach (Text log in s.scene.Logs)
        {
            s.logs[log] = string.Empty;
        }
        SceneHost.EndLoad();
        // Collects what loading wrote before the first frame; Frame collects again after its step,
        // and Opening gets both.
        s.Collect();
        s.Frame(CommandFrame);
        s.Opening = s.Flush();
        return s;
    }

    /// <summary>
    /// Runs one command line (call, press, tap, type, click, wait, show; # starts a comment), then a
    /// frame, and returns the lines the player reads, joined by newlines.
    /// </summary>
    public string Do(string commandLine)
    {
        string line = (commandLine ?? string.Empty).Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return string.Empty;
        }
        // The verb runs to the first space or tab: "press 确定 2" gives verb "press" and rest "确定
        // 2".
        int space = line.IndexOfAny(new[] { ' ', '\t' });
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "call": CallCommand(rest); break;
            case "press": PressCommand(rest); break;
            case "tap": TapCommand(rest); break;
            case "type": TypeCommand(rest); break;
            case "click": ClickCommand(rest); break;
            case "wait": WaitCommand(rest); break;
            case "show": ShowCommand(rest); break;
            // An unknown verb returns at once, so no frame runs and game time does not advance.
            default:
                output.Add("? unknown command: " + verb);
                return Flush();
        }
        // Collecting before the frame keeps what the command itself wrote ahead of what the frame
        // then adds.
        Collect();
        Frame(CommandFrame);
        return Flush();
    }

    // ---- the commands ----

    void CallCommand(string rest)
    {
        string[] words = Words(rest);
        if (words.Length == 0)
        {
            output.Add("? call Type.method[@object] [arg...]");
            return;
        }
        string target = words[0];
        string[] args = words.Skip(1).ToArray();
        string objectName = null;
        // The object name is split off first, then the last dot separates type from method; dot <=
        // 0 rejects a target with no dot or a leading one.
        int at = target.IndexOf('@');
        if (at >= 0)
        {
            objectName = target.Substring(at + 1);
            target = target.Substring(0, at);
        }
        int dot = target.LastIndexOf('.');
        if (dot <= 0)
        {
            output.Add("? call Type.method[@object] [arg...]");
            return;
        }
        string typeName = target.Substring(0, dot);
        string methodName = target.Substring(dot + 1);
        Type type = FindType(typeName);
        if (type == null)
        {
            output.Add("? no type " + typeName);
            return;
        }

        // Every public method of that name and argument count whose arguments all convert is
        // scored by summing Convert's scores; the highest wins and a tie keeps the first found.
        // With Foo(int) and Foo(string), "call Player.Foo 3" scores 3 against 1 and picks
        // Foo(int), while "abc" fails int and picks Foo(string). bestScore starts at -1 so a
        // method with no arguments, scoring 0, is still taken.
        MethodInfo best = null;
        object[] bestValues = null;
        int bestScore = -1;
        foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (m.Name != methodName || ps.Length != args.Length)
            {
                continue;
            }
            object[] values = new object[ps.Length];
            int score = 0;
            bool ok = true;
            for (int i = 0; i < ps.Length && ok; i++)
            {
                int s;
                ok = Convert(args[i], ps[i].ParameterType, out values[i], out s);
                score += s;
            }
            if (ok && score > bestScore)
            {
                best = m;
                bestValues = values;
                bestScore = score;
            }
        }
        if (best == null)
        {
            output.Add(string.Format("? no method {0}.{1} taking {2}", typeName, methodName, args.Length == 0 ? "no arguments" : string.Join(" ", args)));
            return;
        }

        // Static methods get a null target and need no object in the scene.
        object component = null;
        if (!best.IsStatic)
        {
            if (objectName != null)
            {
                GameObject go = FindObject(objectName);
                component = go == null ? null : go.GetComponent(type);
                // The cast uses Unity's equality, which also treats a destroyed component as
                // missing.
                if (component == null || (UnityEngine.Object)component == null)
                {
                    output.Add(string.Format("? no active {0} on {1}", typeName, objectName));
                    return;
                }
            }
            else
            {
                // Without @, the first active object in scene order that carries the component is
                // used.
                component = SceneOrder(true).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
                if (component == null)
                {
                    output.Add("? no active " + typeName);
                    return;
                }
            }
        }
        Invoke(best, component, bestValues);
    }

    void PressCommand(string rest)
    {
        string[] words = Words(rest);
        if (words.Length == 0)
        {
            output.Add("? press LABEL [n]");
            return;
        }
        // A trailing integer picks the nth match: "press 确定 2" fires the second interactable
        // button showing 确定. A label that itself ends in a number is therefore read as label plus
        // count unless it is the only word.
        int n = 1;
        string label = rest;
        int parsed;
        if (words.Length > 1 && int.TryParse(words[words.Length - 1], out parsed))
        {
            n = parsed;
            label = string.Join(" ", words.Take(words.Length - 1));
        }
        int count = 0;
        foreach (GameObject go in SceneOrder(true))
        {
            Button button = go.GetComponent<Button>();
            if (button == null || !button.interactable)
            {
                continue;
            }
            // Matches any Text in the button's subtree, compared after rich-text tags are
            // stripped.
            if (go.GetComponentsInChildren<Text>().Any(t => Strip(t.text).Trim() == label))
            {
                count++;
                if (count == n)
                {
                    try
                    {
                        button.onClick.Invoke();
                    }
                    catch (Exception e)
                    {
                        // A handler's exception goes to standard error, not into what the player
                        // reads.
                        Console.Error.WriteLine(e);
                    }
                    return;
                }
            }
        }
        // Tells apart no match at all from fewer matches than the count asked for.
        output.Add(count == 0 ? "? no button " + label : string.Format("? only {0} buttons {1}", count, label));
    }

    void TapCommand(string rest)
    {
        string[] words = Words(rest);
        int index;
        if (words.Length < 2 || !int.TryParse(words[words.Length - 1], out index))
        {
            output.Add("? tap CONTAINER INDEX");
            return;
        }
        // The index is the last word, so the container's name may contain spaces; the index is
        // zero-based among its direct children.
        string name = string.Join(" ", words.Take(words.Length - 1));
        GameObject container = FindObject(name);
        if (container == null)
        {
            output.Add("? no object " + name);
            return;
        }
        if (index < 0 || index >= container.transform.childCount)
        {
            output.Add(string.Format("? {0} has {1} slots", name, container.transform.childCount));
            return;
        }
        // Like Unity's raycast and bubbling: the slot's item gets the pointer-down when it takes
        // one (a learned skill), else the slot itself.
        Transform slot = container.transform.GetChild(index);
        // Only the slot's first child is tried, as that is where the slot holds its item.
        IPointerDownHandler handler = null;
        if (slot.childCount > 0)
        {
            handler = slot.GetChild(0).GetComponent<IPointerDownHandler>();
        }
        if (handler == null)
        {
            handler = slot.GetComponent<IPointerDownHandler>();
        }
        if (handler == null)
        {
            output.Add(string.Format("? {0} {1} takes no tap", name, index));
            return;
        }
        try
        {
            // The event carries no event system and no pointer position.
            handler.OnPointerDown(new PointerEventData(null));
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    void TypeCommand(string rest)
    {
        int space = rest.IndexOfAny(new[] { ' ', '\t' });
        // The object name is the first word only; the text keeps everything after the first space,
        // inner spaces included.
        string name = space < 0 ? rest : rest.Substring(0, space);
        string text = space < 0 ? string.Empty : rest.Substring(space + 1);
        GameObject go = FindObject(name);
        // Falls back to the first Text in the object's children, as a Button keeps its label in a
        // child.
        Text t = go == null ? null : (go.GetComponent<Text>() ?? go.GetComponentInChildren<Text>());
        if (t == null)
        {
            output.Add("? no text " + name);
            return;
        }
        t.text = text;
    }

    void ClickCommand(string rest)
    {
        string[] words = Words(rest);
        float x, y;
        if (words.Length != 2 || !TryFloat(words[0], out x) || !TryFloat(words[1], out y))
        {
            output.Add("? click X Y");
            return;
        }
        // The click's frame; the frame after the command then shows what follows from it (the
        // region of a new tile is told on the next frame).
        SceneHost.Click(new Vector3(x, y, 0));
        // This frame plus the one Do runs afterwards means a click always advances two
        // CommandFrames.
        Frame(CommandFrame);
    }

    void WaitCommand(string rest)
    {
        float seconds;
        if (!TryFloat(rest, out seconds) || seconds < 0)
        {
            output.Add("? wait SECONDS");
            return;
        }
        // wait 1.2 runs frames of 0.5, 0.5 and 0.2, then Do adds its 0.02 frame; the 1e-4 margin
        // stops float leftovers from running a near-empty extra frame, and wait 0 runs none.
        float left = seconds;
        while (left > 1e-4f)
        {
            float dt = Math.Min(WaitFrame, left);
            Frame(dt);
            left -= dt;
        }
    }

    void ShowCommand(string rest)
    {
        GameObject go = FindObject(rest);
        if (go == null)
        {
            output.Add("? no object " + rest);
            return;
        }
        // Only active objects are visited, and texts under a closed panel are skipped, so show
        // prints what is on screen below that object.
        foreach (GameObject g in Subtree(go, true))
        {
            Text t = g.GetComponent<Text>();
            if (t != null && !string.IsNullOrEmpty(t.text) && !UnderClosedPanel(g))
            {
                output.AddRange(Lines(t.text));
            }
        }
    }

    // The scripts close a panel by its CanvasGroup's alpha: a player sees nothing under one at 0.
    static bool UnderClosedPanel(GameObject g)
    {
        // The walk starts at the object itself, so a closed panel's own Text counts as hidden too.
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha == 0)
            {
                return true;
            }
        }
        return false;
    }

    // ---- frames and what the player reads ----

    void Frame(float dt)
    {
        // Collecting after every step keeps log growth from separate wait frames in the order it
        // happened.
        SceneHost.Step(dt);
        Collect();
    }

    /// <summary>
    /// The story log only grows, line by line, until the game cuts it short (then all of it is new);
    /// each Tip under the tip anchor is read once.
    /// </summary>
    void Collect()
    {
        // The keys are copied because the loop writes new values into the same dictionary.
        foreach (Text log in logs.Keys.ToList())
        {
            // Unity's equality makes a destroyed log compare equal to null, so it is skipped.
            if (log == null)
            {
                continue;
            }
            string now = log.text ?? string.Empty;
            string before = logs[log];
            // With before "a\nb" and now "a\nb\nc" only "\nc" is added, giving the line "c"; if
            // the log was cut to "c\nd", the prefix no longer matches and all of it is reported.
            string added = now.StartsWith(before, StringComparison.Ordinal) ? now.Substring(before.Length) : now;
            output.AddRange(Lines(added));
            logs[log] = now;
        }
        if (scene.tipposition != null)
        {
            // Only direct children of the tip anchor are read, each prefixed with [提示].
            foreach (Transform child in scene.tipposition.transform)
            {
                Tip tip = child.GetComponent<Tip>();
                if (tip != null && seenTips.Add(tip))
                {
                    Text t = child.GetComponentInChildren<Text>();
                    if (t != null)
                    {
                        foreach (string l in Lines(t.text))
                        {
                            output.Add("[提示] " + l);
                        }
                    }
                }
            }
        }
    }

    string Flush()
    {
        string s = string.Join("\n", output);
        output.Clear();
        return s;
    }

    /// <summary>
    /// Removes only color, b, i and size tags, opening or closing, with an optional =value.
    /// </summary>
    static readonly Regex RichText = new Regex("</?(color|b|i|size)(=[^>]*)?>");

    /// <summary>Text without its rich-text tags (the game's own markers such as &lt;濒死&gt; stay).</summary>
    public static string Strip(string text)
    {
        return RichText.Replace(text ?? string.Empty, string.Empty);
    }

    static IEnumerable<string> Lines(string text)
    {
        // Splits on \n, trims any trailing \r, and drops blank lines.
        return Strip(text).Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0);
    }

    // ---- finding things ----

    /// <summary>Every scene object, depth first from the roots in creation order.</summary>
    public static IEnumerable<GameObject> SceneOrder(bool activeOnly)
    {
        // The roots are snapshotted first, so objects created while the walk is consumed cannot
        // disturb it.
        foreach (GameObject root in SceneHost.AllObjects.Where(g => g.transform.parent == null).ToList())
        {
            foreach (GameObject g in Subtree(root, activeOnly))
            {
                yield return g;
            }
        }
    }

    static IEnumerable<GameObject> Subtree(GameObject go, bool activeOnly)
    {
        // An inactive object hides its whole subtree; children are copied to a list before
        // recursing.
        if (activeOnly && !go.activeInHierarchy)
        {
            yield break;
        }
        yield return go;
        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in go.transform)
        {
            children.Add(child.gameObject);
        }
        foreach (GameObject child in children)
        {
            foreach (GameObject g in Subtree(child, activeOnly))
            {
                yield return g;
            }
        }
    }

    /// <summary>
    /// The active object of that name; among several, one the player sees among the things of the
    /// current tile (场景物体模块) comes first.
    /// </summary>
    public GameObject FindObject(string name)
    {
        GameObject first = null;
        foreach (GameObject g in SceneOrder(true))
        {
            if (g.name != name)
            {
                continue;
            }
            // The check starts at the parent, so only descendants of thingsparent are preferred;
            // the first of those returns at once, else the first match in scene order.
            for (Transform t = g.transform.parent; t != null; t = t.parent)
            {
                if (t.gameObject == scene.thingsparent)
                {
                    return g;
                }
            }
            if (first == null)
            {
                first = g;
            }
        }
        return first;
    }

    /// <summary>
    /// Misses are cached as null too, so a misspelled type is searched only once.
    /// </summary>
    static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

    static Type FindType(string name)
    {
        Type found;
        if (!types.TryGetValue(name, out found))
        {
            found = SearchType(name);
            types[name] = found;
        }
        return found;
    }

    static Type SearchType(string name)
    {
        // The game's assembly and Unity's are searched first, then every loaded assembly; only
        // Component types match by simple name, and the first found wins.
        Assembly[] preferred = { typeof(InventoryManager).Assembly, typeof(GameObject).Assembly };
        foreach (Assembly a in preferred.Concat(AppDomain.CurrentDomain.GetAssemblies()))
        {
            Type t;
            try
            {
                t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            }
            catch (ReflectionTypeLoadException)
            {
                // An assembly whose types cannot all be loaded is skipped.
                continue;
            }
            if (t != null)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// An argument as the parameter's type: a number, a word, an enum member, or a scene object's
    /// name for a GameObject or one of its components. The score prefers the closer reading.
    /// </summary>
    bool Convert(string arg, Type type, out object value, out int score)
    {
        value = null;
        score = 0;
        // Scores: string 1, float or double 2, int, bool, enum and scene objects 3, so "2" binds
        // to an int parameter before a float or string one.
        if (type == typeof(string))
        {
            value = arg;
            score = 1;
            return true;
        }
        if (type == typeof(int))
        {
            int i;
            if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            {
                value = i;
                score = 3;
                return true;
            }
            return false;
        }
        if (type == typeof(float) || type == typeof(double))
        {
            float f;
            if (TryFloat(arg, out f))
            {
                // A double is read through float, so it carries float precision.
                value = type == typeof(float) ? (object)f : (object)(double)f;
                score = 2;
                return true;
            }
            return false;
        }
        if (type == typeof(bool))
        {
            bool b;
            if (bool.TryParse(arg, out b))
            {
                value = b;
                score = 3;
                return true;
            }
            return false;
        }
        if (type.IsEnum)
        {
            try
            {
                // Case is ignored; Enum.Parse also accepts a numeric value.
                value = Enum.Parse(type, arg, true);
                score = 3;
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = FindObject(arg);
            if (go == null)
            {
                return false;
            }
            // A component parameter takes that component from the named object; a missing or
            // destroyed one fails the conversion.
            value = type == typeof(GameObject) ? (object)go : go.GetComponent(type);
            if (value == null || (UnityEngine.Object)value == null)
            {
                value = null;
                return false;
            }
            score = 3;
            return true;
        }
        return false;
    }

    static void Invoke(MethodInfo m, object target, object[] args)
    {
        try
        {
            m.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Like Unity, a script's exception is logged and the game goes on.
            Console.Error.WriteLine(e.InnerException);
        }
    }

    static string[] Words(string s)
    {
        return s.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
    }

    static bool TryFloat(string s, out float f)
    {
        // The invariant culture makes "0.5" read the same under any locale; exponents and a
        // leading sign are accepted.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
    }
}
