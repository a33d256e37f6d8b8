/*
 * Interprets one typed command line against the running scenes. Run captures everything a command
 * and the engine log print into one string, and Exec splits off the command word and dispatches.
 * Objects are addressed by slash-separated paths that Find resolves from the scene roots down,
 * with name[n] picking among same-named siblings, which is the same form Dump prints. The inspect,
 * set and call commands go through Member, which walks a dotted spec from a component, or from a
 * game class's statics, to the object holding the last member. Typed text is converted by Parse,
 * and values are shown back through Format.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace BingoHost
{
    // The host's typed commands: load, click, key, wait, dump, inspect, set, call.
    public static class Commands
    {
        /// <summary>
        /// DeclaredOnly keeps each GetFields call to one class, so InspectorFields can walk the
        /// class chain itself and list each field once, base class first.
        /// </summary>
        const BindingFlags Inst = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Any access level, instance or static, with inherited public members included; used for
        /// the property and method lookups in Value, Set and Call.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Numbers parse and print with a dot as the decimal separator whatever the machine's
        /// locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // Runs one command line; returns what it printed, engine log lines included.
        public static string Run(string line)
        {
            var sb = new StringBuilder();
            // The previous sink is saved and put back in finally, so output returns to its earlier
            // destination even when the command throws.
            var old = EngineHost.LogSink;
            // Engine log lines raised while the command runs land in the same buffer, interleaved
            // in order with the command's own output.
            EngineHost.LogSink = s => sb.AppendLine(s);
            try
            {
                Exec(line.Trim(), sb);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown inside an invoked member in
                // TargetInvocationException, and unwrapping reports the game's own message instead
                // of the wrapper's.
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                sb.AppendLine("error: " + e.Message);
            }
            finally
            {
                EngineHost.LogSink = old;
            }
            return sb.ToString();
        }

        static void Exec(string line, StringBuilder sb)
        {
            // Null separators split on whitespace, and the count of 2 keeps everything after the
            // command word together, so "click Canvas/Play Button" gives ["click", "Canvas/Play
            // Button"] and names with spaces survive for load, click and dump.
            var parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return;
            }
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            // The whitespace-split form is used by inspect, set and call, so their paths and specs
            // cannot contain spaces.
            var args = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            switch (parts[0])
            {
                case "load":
                    // Built with Awake/OnEnable done; Start runs in the next command's frame, so a
                    // `set` can still change what Start reads.
                    SceneManager.LoadScene(Need(rest, "scene name"));
                    EngineHost.LoadPendingScenes();
                    break;
                case "click":
                    var target = Find(Need(rest, "path"));
                    // An inactive target is still clicked; the note only warns that nothing will
                    // react.
                    if (!target.activeInHierarchy)
                    {
                        sb.AppendLine(rest + " is inactive: the click does nothing");
                    }
                    EngineHost.Click(target);
                    // Click and key each advance one frame afterwards, while wait advances by the
                    // given time.
                    EngineHost.Frame();
                    break;
                case "key":
                    // Key names match KeyCode case-insensitively, so "key space" and "key Space"
                    // both press KeyCode.Space; an unknown name throws and comes back as an error
                    // line.
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Need(rest, "key"), true));
                    EngineHost.Frame();
                    break;
                case "wait":
                    // Parsed with the invariant culture, so "wait 1.5" means one and a half
                    // seconds.
                    EngineHost.Advance(float.Parse(Need(rest, "seconds"), Inv));
                    break;
                case "dump":
                    if (rest.Length == 0)
                    {
                        // The roots are snapshotted first. Each root is named against all roots,
                        // so two roots called Canvas print as Canvas[0] and Canvas[1].
                        foreach (var root in EngineHost.RootObjects().ToList())
                        {
                            Dump(root.transform, Named(root.transform, EngineHost.RootObjects().Select(r => r.transform)), 0, sb);
                        }
                    }
                    else
                    {
                        var go = Find(rest);
                        // The path is printed as typed, and the paths of children are built from
                        // it.
                        Dump(go.transform, rest, 0, sb);
                    }
                    break;
                case "inspect":
                    if (args.Length < 2)
                    {
                        throw new ArgumentException("usage: inspect PATH COMPONENT");
                    }
                    Inspect(args[0], args[1], sb);
                    break;
                case "set":
                    if (args.Length < 2)
                    {
                        throw new ArgumentException("usage: set PATH COMPONENT.FIELD VALUE");
                    }
                    // The value is the third whitespace-separated field with everything after it
                    // kept, so "set Board Text.text hello world" writes "hello world"; a missing
                    // value becomes the empty string.
                    Set(args[0], args[1], rest.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) ?? "", sb);
                    break;
                case "call":
                    if (args.Length < 2)
                    {
                        throw new ArgumentException("usage: call PATH COMPONENT.METHOD [ARGS]");
                    }
                    // Arguments after the spec are passed split on whitespace, and Call rejoins
                    // them when the method takes a single string.
                    Call(args[0], args[1], args.Skip(2).ToArray(), sb);
                    break;
                // Does nothing here, because Program's loop stops before a quit line reaches Run.
                case "quit":
                    break;
                default:
                    throw new ArgumentException("unknown command '" + parts[0] + "' (load, click, key, wait, dump, inspect, set, call, quit)");
            }
        }

        /// <summary>
        /// Returns the argument unchanged when it is non-empty, and otherwise throws naming what
        /// was expected.
        /// </summary>
        static string Need(string s, string what) => s.Length > 0 ? s : throw new ArgumentException("missing " + what);

        /// <summary>
        /// Lazily yields the direct children in sibling order; callers materialize the result with
        /// ToList when they use it more than once.
        /// </summary>
        static IEnumerable<Transform> Children(Transform t)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                yield return t.GetChild(i);
            }
        }

        // "name", or "name[n]" when siblings share the name.
        static string Named(Transform t, IEnumerable<Transform> siblings)
        {
            // The index counts only same-named siblings, so among children A, B, A the second A is
            // A[1].
            var same = siblings.Where(s => s.name == t.name).ToList();
            return same.Count > 1 ? t.name + "[" + same.IndexOf(t) + "]" : t.name;
        }

        /// <summary>
        /// Matches each path segment among the current level, which starts as the scene roots and
        /// then becomes the previous match's children. It takes the bracketed index or the first
        /// match, so "Canvas/Row[2]/Label" is the first Label under the third Row under the first
        /// Canvas root.
        /// </summary>
        public static GameObject Find(string path)
        {
            IEnumerable<Transform> level = EngineHost.RootObjects().Select(r => r.transform).ToList();
            GameObject cur = null;
            foreach (var seg in path.Split('/'))
            {
                string name = seg;
                int index = 0;
                int b = seg.LastIndexOf('[');
                // The check b > 0 requires a name before the bracket. A non-numeric suffix such as
                // "Item[x]" fails TryParse, which leaves index at 0 and the whole segment as the
                // name.
                if (b > 0 && seg.EndsWith("]") && int.TryParse(seg.Substring(b + 1, seg.Length - b - 2), out index))
                {
                    name = seg.Substring(0, b);
                }
                var matches = level.Where(t => t.name == name).ToList();
                // Covers both no object of that name and an index past the last match.
                if (index >= matches.Count)
                {
                    throw new ArgumentException("no object '" + path + "' (" + seg + " not found)");
                }
                cur = matches[index].gameObject;
                // The next segment searches only the chosen object's children, and after the last
                // segment cur holds the result.
                level = Children(cur.transform).ToList();
            }
            return cur;
        }

        /// <summary>
        /// Writes one indented line per active object, two spaces per depth, summarizing its
        /// displayable components, then recurses into its active children.
        /// </summary>
        static void Dump(Transform t, string path, int depth, StringBuilder sb)
        {
            var go = t.gameObject;
            var line = new StringBuilder(new string(' ', depth * 2) + path);
            // Only the object's own flag is checked. Recursion never enters inactive children, so
            // this branch is reached only for a root or a path dumped directly.
            if (!go.activeSelf)
            {
                sb.AppendLine(line + " off");
                return;
            }
            foreach (var c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case TMP_Text tm:
                        // Newlines are escaped so each object stays on one output line, and a
                        // disabled text component is marked while its text is still shown.
                        line.Append(" \"" + Esc(tm.text) + "\"" + (tm.enabled ? "" : " (text off)"));
                        break;
                    case Image im:
                        // Fill is shown only below 1, with at most two decimals, so a fill of
                        // 0.333 prints fill=0.33.
                        line.Append(" image=" + Name(im.sprite) + (im.fillAmount < 1f ? " fill=" + im.fillAmount.ToString("0.##", Inv) : "") + (im.enabled ? "" : " (image off)"));
                        break;
                    case SpriteRenderer sr:
                        line.Append(" sprite=" + Name(sr.sprite) + (sr.enabled ? "" : " (sprite off)"));
                        break;
                    case RawImage ri:
                        line.Append(" texture=" + Name(ri.texture));
                        var color = ri.material.GetTexture("_ColorTex");
                        // When the material has a _ColorTex texture, that texture and the
                        // _AlphaTex texture are shown as map and alpha.
                        line.Append(color == null ? "" : " map=" + Name(color) + " alpha=" + Name(ri.material.GetTexture("_AlphaTex")));
                        break;
                    case Button bt:
                        line.Append(bt.interactable ? " [button]" : " [button, not interactable]");
                        break;
                    default:
                        // Lists by type name only components from assemblies other than the one
                        // holding UnityEngine.Object, so game scripts show as <Name> and engine
                        // components such as Transform are left out. The null check skips empty
                        // entries in the component array.
                        if (c != null && c.GetType().Assembly != typeof(Object).Assembly)
                        {
                            line.Append(" <" + c.GetType().Name + (c is Behaviour bh && !bh.enabled ? " off" : "") + ">");
                        }
                        break;
                }
            }
            // Inactive children are named on their parent's line.
            var kids = Children(t).ToList();
            // Inactive children are grouped by name and compressed by Ranges, and their indexes
            // come from Named against all children, active or not; inactive Slot[3] and Slot[4]
            // print as (off: Slot[3-4]).
            var off = kids.Where(k => !k.gameObject.activeSelf).GroupBy(k => k.name).Select(g => Ranges(g.Key, g.Select(k => Named(k, kids)).ToList())).ToList();
            sb.AppendLine(line + (off.Count > 0 ? " (off: " + string.Join(", ", off) + ")" : ""));
            foreach (var k in kids.Where(k => k.gameObject.activeSelf))
            {
                // Child paths use the same name[n] form that Find accepts, so a printed path can
                // be pasted into click, inspect, set or call.
                Dump(k, path + "/" + Named(k, kids), depth + 1, sb);
            }
        }

        /// <summary>
        /// Matches by short or full name on the type or any base type, so the spec Graphic finds an
        /// Image; the recursion ends at a null base type.
        /// </summary>
        static bool IsA(Type t, string name) => t != null && (t.Name == name || t.FullName == name || IsA(t.BaseType, name));

        // "Ball[0]", "Ball[1]", "Ball[2]", "Ball[5]" -> "Ball[0-2,5]".
        static string Ranges(string name, List<string> named)
        {
            // A single name, or names without an index, are joined as given.
            if (named.Count < 2 || !named[0].EndsWith("]"))
            {
                return string.Join(", ", named);
            }
            // Each index is read from between the name and the closing bracket, so for the name
            // Ball, "Ball[12]" yields 12. They arrive in sibling order, so the ids ascend.
            var ids = named.Select(n => int.Parse(n.Substring(name.Length + 1, n.Length - name.Length - 2))).ToList();
            var parts = new List<string>();
            for (int i = 0; i < ids.Count; i++)
            {
                int j = i;
                // The run extends while the next id is exactly one more, so ids 3, 4, 7 form the
                // runs 3-4 and 7.
                while (j + 1 < ids.Count && ids[j + 1] == ids[j] + 1)
                {
                    j++;
                }
                parts.Add(j > i ? ids[i] + "-" + ids[j] : ids[i].ToString());
                // Jumps past the run just emitted, and the loop's i++ then starts the next run.
                i = j;
            }
            return name + "[" + string.Join(",", parts) + "]";
        }

        /// <summary>
        /// Null becomes empty. Only newlines are escaped, and quotes inside the text print as they
        /// are.
        /// </summary>
        static string Esc(string s) => (s ?? "").Replace("\n", "\\n");

        /// <summary>
        /// The parameter is typed as UnityEngine.Object, so this uses Unity's equality and a
        /// destroyed object also prints none.
        /// </summary>
        static string Name(Object o) => o == null ? "none" : o.name;

        static Component Comp(GameObject go, string type)
        {
            // Returns the first component, in the object's component order, whose type or base
            // type has the given name, so a base-class spec matches whichever subclass comes
            // first.
            return go.GetComponents<Component>().FirstOrDefault(c => c != null && IsA(c.GetType(), type))
                ?? throw new ArgumentException("no component " + type + " on " + go.name);
        }

        // Public and [SerializeField] instance fields, base classes first, as the inspector lists them.
        static IEnumerable<FieldInfo> InspectorFields(Type t)
        {
            var chain = new List<Type>();
            // Stops at the engine base classes so that only fields declared by the game's own
            // classes are listed.
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                // Inserting at the front puts the most basic type first.
                chain.Insert(0, t);
            }
            // A field marked NonSerialized is excluded even when public, and names containing '<'
            // are left out.
            return chain.SelectMany(c => c.GetFields(Inst)).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.Name.Contains("<"));
        }

        // PATH + "COMPONENT.a.b.member", or "-" + "Type.a.b.member" for a game class's statics:
        // the object holding the member (null for statics), its type, and the member's name.
        static (object, Type, string) Member(string path, string spec)
        {
            // For the spec Board.cells.Count, the component Board comes from the path, cells is
            // read as an intermediate, and the result is (value of cells, its runtime type,
            // "Count"). A one-part spec returns a null name, meaning the component or class
            // itself.
            var names = spec.Split('.');
            object target = null;
            Type type;
            if (path == "-")
            {
                // Statics are found by short name among the types of the assembly declaring
                // GameVars, and the first type with that name wins.
                type = typeof(GameVars).Assembly.GetTypes().FirstOrDefault(t => t.Name == names[0]) ?? throw new ArgumentException("no class " + names[0]);
            }
            else
            {
                target = Comp(Find(path), names[0]);
                type = target.GetType();
            }
            for (int i = 1; i < names.Length - 1; i++)
            {
                target = Value(target, type, names[i]);
                // Each step continues from the runtime type of the value, so a field declared as a
                // base type exposes the members of the object actually stored; a null partway
                // through stops with an error.
                type = target?.GetType() ?? throw new ArgumentException(names[i] + " is null");
            }
            return (target, type, names.Length > 1 ? names[names.Length - 1] : null);
        }

        static object Value(object target, Type type, string name)
        {
            // Fields come first, at any access level and searched through base types, then
            // properties.
            var f = SceneKit.Field(type, name);
            if (f != null)
            {
                return f.GetValue(target);
            }
            // The flags include static members, so with a null target for a statics spec this
            // reads a static property.
            var p = type.GetProperty(name, All) ?? throw new ArgumentException("no member " + name + " on " + type.Name);
            return p.GetValue(target);
        }

        static void Inspect(string path, string spec, StringBuilder sb)
        {
            // With a member name, that member's value is inspected; without one, the component
            // itself is.
            var (target, type, name) = Member(path, spec);
            if (name != null)
            {
                target = Value(target, type, name);
                type = target?.GetType();
            }
            if (target is Transform tr)
            {
                // A Transform prints its local position, rotation and scale before any fields.
                sb.AppendLine("localPosition = " + tr.localPosition + "\nlocalEulerAngles = " + tr.localEulerAngles + "\nlocalScale = " + tr.localScale);
            }
            // A graphic's mesh as last built (FlagImage waves its grid): vertex count and first vertex.
            if (target is Graphic g && SceneKit.Field(typeof(Graphic), "meshStream")?.GetValue(g) is List<UIVertex> mesh && mesh.Count > 0)
            {
                sb.AppendLine("mesh = " + mesh.Count + " vertices, first at " + mesh[0].position);
            }
            // A null target with a known type means a class's statics, listed as public static
            // fields only. A member that reads as null leaves the type null too, so
            // InspectorFields yields nothing and no fields are printed.
            var fields = target == null && type != null ? type.GetFields(BindingFlags.Public | BindingFlags.Static) : InspectorFields(type);
            foreach (var f in fields)
            {
                sb.AppendLine(f.Name + " = " + Format(f.GetValue(target), 0));
            }
        }

        static void Set(string path, string spec, string value, StringBuilder sb)
        {
            var (target, type, name) = Member(path, spec);
            // Fields are tried before properties, as in Value, so the read-back on the last line
            // reads the member that was just written.
            var f = SceneKit.Field(type, name);
            if (f != null)
            {
                // The text is converted to the field's declared type by Parse, and a failed
                // conversion throws before anything is written.
                f.SetValue(target, Parse(value, f.FieldType));
            }
            else
            {
                var p = type.GetProperty(name, All) ?? throw new ArgumentException("no field " + name + " on " + type.Name);
                p.SetValue(target, Parse(value, p.PropertyType));
            }
            // Echoes the member as read back after the write, so a property whose setter adjusts
            // the value shows the adjusted result.
            sb.AppendLine(name + " = " + Format(Value(target, type, name), 0));
        }

        static void Call(string path, string spec, string[] args, StringBuilder sb)
        {
            var (target, type, name) = Member(path, spec);
            MethodInfo m = null;
            // Searches from the runtime type up through its base types. It takes the first method
            // with that name whose parameter count equals the argument count, or which takes one
            // string, so the most derived declaration wins.
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == args.Length || (x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(string))));
            }
            object result;
            if (m == null)
            {
                // With no matching method this falls back to reading a field or property, so call
                // can also print a member's value.
                result = Value(target, type, name);
            }
            else
            {
                var ps = m.GetParameters();
                // A single string parameter receives all the arguments rejoined with spaces, so
                // the arguments a b c arrive as "a b c".
                var values = ps.Length == 1 && ps[0].ParameterType == typeof(string)
                    ? new object[] { string.Join(" ", args) }
                    : ps.Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
                result = m.Invoke(target, values);
                // Void methods print nothing.
                if (m.ReturnType == typeof(void))
                {
                    return;
                }
                // A returned IEnumerator on a MonoBehaviour is started as a coroutine and not
                // printed.
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                    sb.AppendLine("started coroutine " + name);
                    return;
                }
            }
            sb.AppendLine(Format(result, 0));
        }

        /// <summary>
        /// Converts command text to a target type. Enums match by name ignoring case, comma lists
        /// become List&lt;T&gt; or arrays element by element, and paths become GameObjects or their
        /// components, with "null" meaning none. Anything else goes through Convert.ChangeType with
        /// the invariant culture.
        /// </summary>
        static object Parse(string s, Type t)
        {
            if (t == typeof(string))
            {
                return s;
            }
            if (t.IsEnum)
            {
                return Enum.Parse(t, s, true);
            }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var elem = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                // Empty items are dropped, so "1,,2" gives two elements and an empty string gives
                // an empty collection.
                var items = s.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => Parse(x.Trim(), elem)).ToList();
                // Elements are first gathered in a List of the element type, and for an array they
                // are then copied into one of exact length.
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                items.ForEach(x => list.Add(x));
                if (!t.IsArray)
                {
                    return list;
                }
                var arr = Array.CreateInstance(elem, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (t == typeof(GameObject))
            {
                return s == "null" ? null : Find(s);
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                // Takes the component of the requested type on the object at that path, so an
                // object lacking one gives null rather than an error.
                return s == "null" ? null : Find(s).GetComponent(t);
            }
            if (t == typeof(bool))
            {
                // bool.Parse accepts true or false in any letter case, so 1 or yes fail.
                return bool.Parse(s);
            }
            return Convert.ChangeType(s, t, Inv);
        }

        /// <summary>
        /// Renders a value on one line for inspect, set and call. Unity objects show by name and
        /// type, strings quoted and escaped, and collections as bracketed lists. Serializable plain
        /// classes show as { field: value } up to depth 3, and everything else through invariant
        /// ToString.
        /// </summary>
        public static string Format(object v, int depth)
        {
            switch (v)
            {
                case null:
                    return "null";
                case Object o:
                    // Unity's overloaded equality makes a destroyed object print null even though
                    // the reference itself is not null.
                    return o == null ? "null" : o.name + " (" + o.GetType().Name + ")";
                case string s:
                    return "\"" + Esc(s) + "\"";
                case bool b:
                    return b ? "true" : "false";
                case float f:
                    return f.ToString(Inv);
                case double d:
                    return d.ToString(Inv);
                // Placed after the string case so strings are not listed as characters; each
                // nesting level raises depth for its elements.
                case IEnumerable e:
                    return "[" + string.Join(", ", e.Cast<object>().Select(x => Format(x, depth + 1))) + "]";
            }
            var t = v.GetType();
            // The depth limit stops self-referencing serializable objects from expanding forever,
            // and at depth 3 or more they fall through to ToString.
            if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && t.Namespace != "UnityEngine" && depth < 3)
            {
                return "{ " + string.Join(", ", InspectorFields(t).Select(f => f.Name + ": " + Format(f.GetValue(v), depth + 1))) + " }";
            }
            return Convert.ToString(v, Inv);
        }
    }
}
