/*
 * Runs the game from a text script of commands and prints what the UI shows. Main boots the game
 * by adding a GameManager object, prints the first view, then passes each input line to Player.Do
 * and prints its result or the error message. Do splits the line into words and picks an action.
 * Scene commands (tap, drag, press, release, event) act on active objects found by Find and then
 * step one Frame. Prefab commands (part, set, hide) change assets from the prefabs bundle through
 * Prefab, Script, Set and Value, and they do not step. Pointer commands call the handler
 * interfaces directly on the target's components.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The start: plays Unity's part and no more. It makes the boot object, runs frames and
    /// turns a player's commands into the calls the scene's buttons, pointer and clips would make.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Seconds of engine time stepped after each scene command, so each tap or drag is followed
        /// by one frame.
        /// </summary>
        const float Frame = 0.02f;

        public void Boot()
        {
            EngineLoop.Reset();
            new GameObject("GameManager").AddComponent<GameManager>();
            // The run after adding GameManager lets its Start open the start window before Main's
            // first show.
            EngineLoop.Run(0.1f);
        }

        /// <summary>
        /// Runs one command line and gives back what it shows.
        /// </summary>
        public string Do(string line)
        {
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops runs of
            // spaces: "  tap   Btn " gives ["tap", "Btn"].
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and # comment lines give no output and no frame step.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return "";
            }
            switch (words[0])
            {
                case "tap":
                    // "tap Obj Method [arg]" calls a method the way a button's On Click does, and
                    // "tap Obj" does a pointer tap; a bare "tap" throws on words[1], which Main
                    // prints as an error.
                    if (words.Length > 2)
                    {
                        Call(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                    }
                    else
                    {
                        Tap(Find(words[1]));
                    }
                    break;
                case "drag":
                    // The two numbers are the screen point the pointer is moved to, read in
                    // invariant culture.
                    Drag(Find(words[1]), new Vector2(Number(words[2]), Number(words[3])));
                    break;
                case "press":
                    Press(Find(words[1]));
                    break;
                case "release":
                    Release(Find(words[1]));
                    break;
                case "event":
                    // SendMessage calls the named method on the object's scripts.
                    Find(words[1]).SendMessage(words[2]);
                    break;
                case "wait":
                    // Wait returns before the Frame step below, so "wait 1" runs exactly one
                    // second.
                    EngineLoop.Run(Number(words[1]));
                    return "";
                case "part":
                    Prefabs.AddPart(Prefab(words[1]), Script(words[2]), words.Length > 3 ? words[3] : null);
                    return "";
                case "set":
                    // The value words are joined again with single spaces so a text can hold
                    // spaces, but runs of spaces have already collapsed to one.
                    Set(Prefab(words[1]).GetComponent(Script(words[2])), words[3], string.Join(" ", words.Skip(4)));
                    return "";
                case "hide":
                    // This switches off the asset itself, so objects instantiated from it later
                    // start inactive.
                    Prefab(words[1]).SetActive(false);
                    return "";
                case "show":
                    return Show(words.Length > 1 ? Find(words[1]) : null);
                case "quit":
                    // Main ends its loop after a line that trims to "quit".
                    return "";
                default:
                    throw new ArgumentException("unknown command: " + words[0]);
            }
            EngineLoop.Step(Frame);
            return "";
        }

        /// <summary>
        /// A name found among the active objects, then /child names below it.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            // GameObject.Find finds only active objects, and each later name is a direct child
            // looked up with Transform.Find; "UIRoot/Window_Start/Btn" walks two levels, and the
            // loop stops as soon as a level is missing.
            GameObject go = GameObject.Find(names[0]);
            for (int i = 1; go != null && i < names.Length; i++)
            {
                Transform child = go.transform.Find(names[i]);
                go = child != null ? child.gameObject : null;
            }
            if (go == null)
            {
                throw new ArgumentException("no active object " + path);
            }
            return go;
        }

        /// <summary>
        /// An object of a prefab: the prefabs bundle's asset named by the first name, then /child
        /// names, hidden ones too.
        /// </summary>
        static GameObject Prefab(string path)
        {
            // The split keeps at most two parts: "Mission1/Panel/Btn" becomes the asset "Mission1"
            // and the child path "Panel/Btn", which Transform.Find resolves in one call.
            string[] names = path.Split(new[] { '/' }, 2);
            // The asset is returned, not an instance, so set and hide affect every later
            // Instantiate of it.
            GameObject go = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/prefabs").LoadAsset<GameObject>(names[0]);
            Transform t = names.Length > 1 ? go.transform.Find(names[1]) : go.transform;
            if (t == null)
            {
                throw new ArgumentException("no object " + path + " in the prefab");
            }
            return t.gameObject;
        }

        /// <summary>
        /// A component type by name: the game's scripts, then the engine's.
        /// </summary>
        static Type Script(string name)
        {
            // The game's assembly is searched before the UI assembly, and the first Component type
            // with that simple name wins, e.g. "Image" gives UnityEngine.UI.Image.
            return new[] { typeof(GameManager).Assembly, typeof(Image).Assembly }.SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
                ?? throw new ArgumentException("no script " + name);
        }

        /// <summary>
        /// A field of a script in a prefab; a dotted field names a field inside it ("m_Infos.0.m_Time").
        /// </summary>
        static void Set(object target, string field, string value)
        {
            if (target == null)
            {
                throw new ArgumentException("no such script there");
            }
            string[] names = field.Split('.');
            // Every name but the last is walked: an array is indexed by the number, and anything
            // else yields the public field's value. "m_Infos.0.m_Time" reads m_Infos, takes
            // element 0, then sets m_Time on it.
            for (int i = 0; i < names.Length - 1; i++)
            {
                target = target is Array a ? a.GetValue(int.Parse(names[i])) : Field(target, names[i]).GetValue(target);
            }
            FieldInfo f = Field(target, names[names.Length - 1]);
            f.SetValue(target, Value(f.FieldType, value));
        }

        static FieldInfo Field(object target, string name)
        {
            // GetField(string) sees only public fields.
            return target.GetType().GetField(name) ?? throw new ArgumentException(target.GetType().Name + " has no field " + name);
        }

        /// <summary>
        /// A number, a text, an enum name, a comma list (an array or a vector), or a path in the
        /// prefab for an object or its component.
        /// </summary>
        static object Value(Type type, string value)
        {
            if (type.IsArray)
            {
                // Each comma item is converted by the element type, so "1,2,3" for an int[] gives
                // three elements.
                string[] items = value.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    array.SetValue(Value(type.GetElementType(), items[i]), i);
                }
                return array;
            }
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                // A 0 is appended so "1,2" gives Vector3(1,2,0) and "1" gives Vector2(1,0).
                float[] n = value.Split(',').Select(Number).Concat(new[] { 0f }).ToArray();
                return type == typeof(Vector2) ? (object)new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n[2]);
            }
            if (type == typeof(GameObject))
            {
                return Prefab(value);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                // A component reference takes the component of that type on the prefab object at
                // the path.
                return Prefab(value).GetComponent(type) ?? throw new ArgumentException("no " + type.Name + " on " + value);
            }
            return Convert(value, type);
        }

        /// <summary>
        /// As a Button's On Click does: the named method on the object's script.
        /// </summary>
        static void Call(GameObject go, string method, string arg)
        {
            // With an argument, a method qualifies if its first parameter takes the argument and
            // the rest are optional; without one, all of its parameters must be optional.
            int count = arg == null ? 0 : 1;
            // The first script on the object that has a qualifying method is the one called.
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= count
                        && x.GetParameters().Skip(count).All(p => p.IsOptional));
                if (m != null)
                {
                    // Arguments left out take their defaults, as in the scene's On Click setup.
                    object[] args = m.GetParameters().Select(p => p.DefaultValue).ToArray();
                    if (count == 1)
                    {
                        // The argument text is converted to the first parameter's type, e.g. an
                        // enum by name.
                        args[0] = Convert(arg, m.GetParameters()[0].ParameterType);
                    }
                    // Invoke wraps exceptions from the method, which is why Main prints the inner
                    // exception's message.
                    m.Invoke(script, args);
                    return;
                }
            }
            throw new ArgumentException("no script on " + go.name + " has " + method);
        }

        static object Convert(string arg, Type type)
        {
            if (type.IsEnum)
            {
                // Enum.Parse matches names case-sensitively, so "Mission1" works and "mission1"
                // throws.
                return Enum.Parse(type, arg);
            }
            // Invariant culture makes "0.5" parse the same on any system locale.
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        static float Number(string word)
        {
            return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
        }

        static PointerEventData Pointer(Vector2 position)
        {
            EngineLoop.SetPointer(position);
            // The event data has no EventSystem, so its pressEventCamera is null, as for a
            // screen-space overlay canvas.
            return new PointerEventData(null) { position = position };
        }

        static void Press(GameObject go)
        {
            // The object's own position serves as the pointer position.
            PointerEventData data = Pointer(go.transform.position);
            foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        }

        static void Release(GameObject go)
        {
            PointerEventData data = Pointer(go.transform.position);
            foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        }

        static void Tap(GameObject go)
        {
            // Down, up, then click, each with fresh event data, the order a real tap delivers.
            Press(go);
            Release(go);
            PointerEventData data = Pointer(go.transform.position);
            foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        }

        static void Drag(GameObject go, Vector2 to)
        {
            // There is no begin-drag: the pointer jumps to the target, OnDrag runs once, then
            // OnEndDrag. ItemPickUpBase, for instance, reports itemPickMove and then itemPickDown,
            // and may return to its stop point.
            PointerEventData data = Pointer(to);
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
            foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
        }

        /// <summary>
        /// The active objects: without a path the windows and the mission under UIRoot, each with
        /// the texts shown inside it; with a path that object's whole active tree.
        /// </summary>
        static string Show(GameObject go)
        {
            var sb = new StringBuilder();
            // Without a path, the roots are UIRoot's active direct children, so each open window
            // and the mission is listed.
            var roots = go != null ? new List<Transform> { go.transform } : Children(Find("UIRoot").transform);
            foreach (Transform root in roots)
            {
                Text text = root.GetComponent<Text>();
                sb.AppendLine(root.name + (text != null && text.text.Length > 0 ? ": " + text.text : ""));
                // The whole tree is printed only for a named object; otherwise only texts are
                // printed.
                Texts(root, "  ", go != null, sb);
            }
            // TrimEnd drops the last line break.
            return sb.ToString().TrimEnd();
        }

        static List<Transform> Children(Transform t)
        {
            var list = new List<Transform>();
            for (int i = 0; i < t.childCount; i++)
            {
                // activeSelf checks the child's own flag, and an inactive child's subtree is
                // skipped too, because Texts recurses only through Children.
                if (t.GetChild(i).gameObject.activeSelf)
                {
                    list.Add(t.GetChild(i));
                }
            }
            return list;
        }

        static void Texts(Transform t, string indent, bool tree, StringBuilder sb)
        {
            foreach (Transform child in Children(t))
            {
                Text text = child.GetComponent<Text>();
                bool hasText = text != null && !string.IsNullOrEmpty(text.text);
                // Without tree, objects with no text are not printed and the indent does not grow,
                // so nested texts list flat, two spaces under their window.
                if (tree || hasText)
                {
                    sb.AppendLine(indent + child.name + (hasText ? ": " + text.text : ""));
                }
                Texts(child, tree ? indent + "  " : indent, tree, sb);
            }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            // A file argument runs a script; otherwise commands come from standard input.
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            var player = new Player();
            player.Boot();
            Console.WriteLine(player.Do("show"));
            string line;
            while ((line = input.ReadLine()) != null)
            {
                // Each command is echoed with "> " so the output reads as a transcript.
                Console.WriteLine("> " + line);
                try
                {
                    string shown = player.Do(line);
                    if (shown.Length > 0)
                    {
                        Console.WriteLine(shown);
                    }
                }
                catch (Exception e)
                {
                    // An error is printed and the run goes on with the next line.
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
                if (line.Trim() == "quit")
                {
                    break;
                }
            }
            // The exit code is 0 even when some commands failed.
            return 0;
        }
    }
}
