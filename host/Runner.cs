// The host's command runner: builds a scene from typed lines, feeds the pointer, runs frames, shows what happened.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs each typed line as one scene or input command. Lines starting with obj or set build the
/// scene, and building stays true until the first line of any other kind arrives.
/// </summary>
public sealed class Runner
{
    /// <summary>
    /// TypeOf searches this assembly first; main_init is only used to find it.
    /// </summary>
    static readonly Assembly Game = typeof(main_init).Assembly;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    readonly TextWriter output;
    bool building;

    /// <summary>
    /// Resets the engine and sends its output to the same writer, so each Runner starts from a
    /// fresh engine and both write into one trace.
    /// </summary>
    public Runner(TextWriter output)
    {
        this.output = output;
        Engine.Reset();
        Engine.Out = output;
    }

    /// <summary>
    /// Splitting drops empty entries, so runs of spaces count as one. A missing word throws
    /// IndexOutOfRangeException, which the catch turns into a "?" line, and the next line still
    /// runs.
    /// </summary>
    public void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // the scene stands: Awake and OnEnable, then its first frame (Start) before anything else happens
            if (w[0] != "obj" && w[0] != "set" && building) { building = false; Engine.EndBuild(); Engine.Frame(); }
            switch (w[0])
            {
                case "obj": MakeObject(w); break;
                case "set": Set(w[1], string.Join(" ", w.Skip(2))); break;
                // Press and release fall on separate frames, so scripts see a down frame and then
                // an up frame.
                case "tap": Press(w[1]); Engine.Frame(); Input.Release(); Engine.Frame(); break;
                case "hold": Press(w[1]); Engine.Run(F(w[2])); Input.Release(); Engine.Frame(); break;
                // swipe moves the pointer by a screen offset from where the press left it; drag
                // aims at a world point through the main camera.
                case "swipe": Move(w[1], p => p + new Vector3(F(w[2]), F(w[3]), 0)); break;
                case "drag": Move(w[1], p => Camera.main.WorldToScreenPoint(new Vector3(F(w[2]), F(w[3]), 0))); break;
                case "enter": Engine.Touch(Need(w[1]), Need(w[2]), true); break;
                case "collide": Engine.Collide(Need(w[1]), Need(w[2])); break;
                case "exit": Engine.Touch(Need(w[1]), Need(w[2]), false); break;
                case "send": Send(Need(w[1]), w[2], w.Skip(3).ToArray()); break;
                case "call": Call(w[1], w.Skip(2).ToArray()); break;
                case "wait": Engine.Run(F(w[1])); break;
                case "frame": Engine.Frame(); break;
                case "show": Show(w[1]); break;
                case "load": SceneManager.LoadScene(w[1]); break;
                case "accel": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
                case "aspect": Camera.main.aspect = F(w[1]); break;
                case "seed": UnityEngine.Random.InitState(int.Parse(w[1])); break;
                default: output.WriteLine($"? unknown command: {line}"); break;
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            // A reflected call wraps the game's exception in TargetInvocationException, so the
            // inner message is shown instead.
            output.WriteLine($"? {line}: {(e is TargetInvocationException t ? t.InnerException : e).Message}");
        }
    }

    /// <summary>Runs every line; at the end of the input the player quits and writes PlayerPrefs, as the engine does.</summary>
    public void RunAll(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null) Run(line);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Invariant culture makes "0.5" mean one half under any machine locale and leaves commas free
    /// to separate vector parts.
    /// </summary>
    static float F(string s) => float.Parse(s, Inv);

    static GameObject Need(string name) => Engine.Named(name) ?? throw new ArgumentException($"no object {name}");

    /// <summary>
    /// Assembly.GetType needs the full name. Failing that, the first type in the engine's assembly
    /// whose simple name matches is used.
    /// </summary>
    static Type TypeOf(string name) =>
        Game.GetType(name) ?? typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == name)
        ?? throw new ArgumentException($"no type {name}");

    /// <summary>
    /// Words after the name are applied in order. parent=NAME needs that object to exist already,
    /// pos=x,y[,z] sets local position with z defaulting to 0, inactive deactivates the object, and
    /// any other word adds a component of that type.
    /// </summary>
    void MakeObject(string[] w)
    {
        if (!building) { building = true; Engine.BeginBuild(); }
        var go = new GameObject(w[1]);
        foreach (var word in w.Skip(2))
        {
            if (word.StartsWith("parent=")) go.transform.parent = Need(word.Substring(7)).transform;
            else if (word.StartsWith("tag=")) go.tag = word.Substring(4);
            else if (word.StartsWith("pos=")) { var p = word.Substring(4).Split(','); go.transform.localPosition = new Vector3(F(p[0]), F(p[1]), p.Length > 2 ? F(p[2]) : 0); }
            else if (word == "inactive") go.SetActive(false);
            else go.AddComponent(TypeOf(word));
        }
    }

    void Press(string name) { Input.Press(Need(name)); }

    /// <summary>
    /// Press, one frame, six frames that each move the pointer a sixth of the way, then release and
    /// one frame: nine frames in all. Example: from x 100, swipe -60 0 passes x 90, 80, 70, 60, 50,
    /// 40.
    /// </summary>
    void Move(string name, Func<Vector3, Vector3> to)
    {
        Press(name);
        Engine.Frame();
        Vector3 from = Input.mousePosition, end = to(from);
        for (int i = 1; i <= 6; i++) { Input.MoveTo(Vector3.Lerp(from, end, i / 6f)); Engine.Frame(); }
        Input.Release();
        Engine.Frame();
    }

    // NAME.Script.member, or Type.staticMember
    (object target, MemberInfo member) Member(string path)
    {
        // Three or more parts are read as object, component type and member, with the member taken
        // from the last part. Two parts are read as type and static member.
        var p = path.Split('.');
        object target = null;
        Type type;
        if (p.Length >= 3) { var go = Need(p[0]); type = TypeOf(p[1]); target = go.GetComponent(type) ?? throw new ArgumentException($"{p[0]} has no {p[1]}"); }
        else type = TypeOf(p[0]);
        var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
        // Fields are tried before properties. FlattenHierarchy also finds static members declared
        // on a base type.
        var m = (MemberInfo)type.GetField(p.Last(), flags) ?? type.GetProperty(p.Last(), flags) ?? throw new ArgumentException($"no member {path}");
        return (target, m);
    }

    void Set(string path, string value)
    {
        var (target, m) = Member(path);
        if (m is FieldInfo f) f.SetValue(target, Parse(f.FieldType, value));
        else ((PropertyInfo)m).SetValue(target, Parse(((PropertyInfo)m).PropertyType, value));
    }

    /// <summary>
    /// Vectors and colours take comma-separated numbers: "1,2" gives z 0, a Vector2 drops z, and
    /// three colour numbers get alpha 1. Arrays skip empty items, so "3,,4" as int[] gives {3,4}. A
    /// component type may come back null.
    /// </summary>
    static object Parse(Type t, string v)
    {
        if (t == typeof(string)) return v;
        if (t == typeof(int)) return int.Parse(v, Inv);
        if (t == typeof(float)) return F(v);
        if (t == typeof(bool)) return bool.Parse(v);
        if (t.IsEnum) return Enum.Parse(t, v);
        if (t == typeof(Vector2) || t == typeof(Vector3))
        {
            var c = v.Split(',').Select(F).ToArray();
            var v3 = new Vector3(c[0], c[1], c.Length > 2 ? c[2] : 0);
            return t == typeof(Vector2) ? (object)(Vector2)v3 : v3;
        }
        if (t.IsArray)
        {
            var items = v.Split(',', StringSplitOptions.RemoveEmptyEntries);
            var a = Array.CreateInstance(t.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++) a.SetValue(Parse(t.GetElementType(), items[i]), i);
            return a;
        }
        if (t == typeof(Color)) { var c = v.Split(',').Select(F).ToArray(); return new Color(c[0], c[1], c[2], c.Length > 3 ? c[3] : 1); }
        if (t == typeof(GameObject)) return Need(v);
        if (t == typeof(Transform)) return Need(v).transform;
        if (typeof(Component).IsAssignableFrom(t)) return Need(v).GetComponent(t);
        if (t == typeof(AudioClip)) return new AudioClip { name = v };
        if (t == typeof(Sprite)) return new Sprite { name = v };
        throw new ArgumentException($"cannot set a {t.Name}");
    }

    // the argument in the type of the receiver's parameter, as a button or an animation event hands it
    static void Send(GameObject go, string method, string[] arg) =>
        go.SendMessage(method, arg.Length > 0 ? Parse(Engine.ArgType(go, method) ?? typeof(string), string.Join(" ", arg)) : null);

    /// <summary>
    /// The last dot splits type from method. The first static method with that name and as many
    /// parameters as words is invoked, with each word parsed to its parameter's type. A non-void
    /// result is printed. If nothing matches, First throws and Run reports it.
    /// </summary>
    void Call(string path, string[] args)
    {
        int dot = path.LastIndexOf('.');
        var type = TypeOf(path.Substring(0, dot));
        var m = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
            .First(x => x.Name == path.Substring(dot + 1) && x.GetParameters().Length == args.Length);
        var r = m.Invoke(null, m.GetParameters().Select((p, i) => Parse(p.ParameterType, args[i])).ToArray());
        if (m.ReturnType != typeof(void)) output.WriteLine($"{path} = {Show(r)}");
    }

    /// <summary>
    /// A word naming an object prints that object's state, plus UI Text when Engine.Existing finds
    /// one. Only otherwise is the word read as a member path.
    /// </summary>
    void Show(string what)
    {
        var go = Engine.Named(what);
        if (go != null)
        {
            var text = Engine.Existing<UnityEngine.UI.Text>(go);
            output.WriteLine($"{go.name}: active {go.activeInHierarchy}, position {go.transform.position}, rotation {go.transform.localEulerAngles}" +
                             (text != null ? $", text \"{text.text}\"" : ""));
            return;
        }
        var (target, m) = Member(what);
        var value = m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
        output.WriteLine($"{what} = {Show(value)}");
    }

    /// <summary>
    /// Array items are shown the same way and joined by ", ". Bools print in lower case, and
    /// anything else goes through invariant culture, so null prints as an empty string.
    /// </summary>
    static string Show(object v) => v is Array a && !(v is string) ? string.Join(", ", a.Cast<object>().Select(Show)) : v is bool b ? (b ? "true" : "false") : Convert.ToString(v, Inv);
}
