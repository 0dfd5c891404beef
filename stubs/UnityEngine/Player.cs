// Stand-in for the Unity player: the scenes it can load, the frame loop (Start, Update,
// coroutines, Destroy and scene loads at the end of the frame) and the typed commands that
// stand for the user's input. The host (example/) registers the scenes that it builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> Log = new List<string>();
        public static bool HasQuit { get; set; }
        public static string Scene { get; private set; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static float time;
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static readonly List<Object> destroying = new List<Object>();
        internal static string sceneToLoad;
        static int frameCount;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public Func<bool> waiting; }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
            Log.Add(line);
        }

        internal static void LogException(Exception e) => Print($"{e.GetType().Name}: {e.Message}\n{e.StackTrace}");

        internal static void Register(Component component)
        {
            if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
        }

        // A prefab is kept out of the scene: it neither starts nor updates; its clones do.
        public static GameObject Prefab(GameObject go, string resourcesPath = null)
        {
            foreach (var t in Descendants(go.transform).Prepend(go.transform))
            {
                t.gameObject.prefab = true;
                objects.Remove(t.gameObject);
                behaviours.RemoveAll(b => b.gameObject == t.gameObject);
            }
            if (resourcesPath != null) Resources.prefabs[resourcesPath] = go;
            return go;
        }

        static IEnumerable<Transform> Descendants(Transform t) => t.children.SelectMany(c => Descendants(c).Prepend(c));

        // Builds the named scene at once, as the player does at its start.
        public static void Load(string scene)
        {
            if (!Scenes.TryGetValue(scene, out var build))
            {
                Print($"Error: Scene '{scene}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            // Unity calls OnDisable and OnDestroy on the old scene's scripts when it unloads; here
            // they are only marked destroyed, so neither method runs.
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            routines = new List<Routine>();
            // Unity's Resources keep their assets across scene loads. Here the table is emptied,
            // so each build must register again every prefab it loads by path.
            Resources.prefabs.Clear();
            Scene = scene;
            build();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        /// <summary>
        /// Only a parameterless method is looked up. Unity also runs a Start that returns
        /// IEnumerator as a coroutine; here its enumerator is returned by Invoke and discarded
        /// unstarted.
        /// </summary>
        static void Call(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { m?.Invoke(b, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        public static void Frame()
        {
            foreach (var b in behaviours.ToList())
                if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.ToList())
                if (Live(b) && b.started) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.frame <= frameCount && (r.waiting == null || !r.waiting())) Step(r);
            // A download under way ends within the frame, so that no frame outruns it.
            foreach (var r in routines.ToList()) (r.body.Current as WWW)?.Wait();
            frameCount++;
            // Time advances a fixed 1/60 second per frame, unlike Unity's Time.time, which follows
            // real elapsed time. For example, "wait 2" runs 120 frames and adds exactly 2 seconds.
            time += 1f / 60;
            Input.EndFrame();
            foreach (var o in destroying.ToList()) DestroyNow(o);
            destroying.Clear();
            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) { routines.Remove(r); return; }
            }
            catch (Exception e)
            {
                LogException(e);
                routines.Remove(r);
                return;
            }
            r.frame = frameCount + 1;
            var start = time;
            r.waiting = r.body.Current switch
            {
                WaitForSeconds w => () => time < start + w.seconds,
                CustomYieldInstruction c => () => c.keepWaiting,
                _ => null
            };
        }

        internal static void Destroy(Object o)
        {
            if (o != null) destroying.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = (GameObject)o;
            // Only OnDestroy-free marking happens here as well, whereas Unity calls OnDestroy on
            // each destroyed script.
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            go.transform.SetParent(null, false);
            go.components.ForEach(k => k.destroyed = true);
            go.destroyed = true;
            objects.Remove(go);
        }

        // The scene's shown objects, parents before children, in the order they were made; one that
        // is not active, or is scaled to zero, hides its children with it.
        static IEnumerable<GameObject> Active(IEnumerable<GameObject> level) =>
            level.Where(g => g.activeSelf && g.transform.localScale.x != 0 && g.transform.localScale.y != 0).SelectMany(g => Active(g.transform.children.Select(t => t.gameObject)).Prepend(g));

        static IEnumerable<GameObject> ActiveObjects => Active(objects.Where(g => g.transform.parent == null).ToList()).ToList();

        public static GameObject Find(string name) => ActiveObjects.FirstOrDefault(g => g.name == name);

        public static string Show()
        {
            var screen = new StringBuilder();
            foreach (var go in ActiveObjects)
            {
                foreach (var text in go.components.OfType<Text>()) screen.AppendLine($"{go.name}: {text.text}");
                var button = go.GetComponent<Button>();
                if (button != null) screen.AppendLine($"[{go.name}]" + (button.interactable ? "" : " (disabled)"));
                var picture = (Object)go.GetComponent<Image>()?.sprite ?? go.GetComponent<RawImage>()?.texture;
                if (picture != null) screen.AppendLine($"{go.name}: picture {picture.name}");
                var value = go.GetComponent<Slider>()?.value ?? go.GetComponent<Scrollbar>()?.value;
                if (value != null) screen.AppendLine($"{go.name}: " + value.Value.ToString(CultureInfo.InvariantCulture));
                var toggle = go.GetComponent<Toggle>();
                if (toggle != null) screen.AppendLine($"[{go.name}] " + (toggle.isOn ? "on" : "off"));
            }
            return screen.ToString();
        }

        static void Click(string name)
        {
            var go = ActiveObjects.FirstOrDefault(g => (g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null)
                && (g.name == name || g.GetComponentsInChildren<Text>().Any(t => t.text == name)));
            if (go == null) { Print("No active button named " + name); return; }
            var button = go.GetComponent<Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
        }

        static void Pointer<T>(string name, Action<T> handle)
        {
            var go = Find(name);
            if (go == null) Print("No active object named " + name);
            else foreach (var handler in go.components.OfType<T>().ToList()) handle(handler);
        }

        // Runs one typed command, then one frame ("wait" runs frames for its time).
        public static void Run(string line)
        {
            var words = line.Trim().Split(' ', 2);
            var arg = words.Length > 1 ? words[1] : "";
            var pair = arg.Split(' ', 2);
            var rest = pair.Length > 1 ? pair[1] : "";
            float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "click": Click(arg); break;
                case "type":
                    var field = Find(pair[0])?.GetComponent<InputField>();
                    if (field == null) Print("No active input field named " + pair[0]); else field.text = rest;
                    break;
                case "set":
                    var go = Find(pair[0]);
                    // The user drags the handle to the value: begin-drag handlers run first.
                    go?.components.OfType<IBeginDragHandler>().ToList().ForEach(h => h.OnBeginDrag(new PointerEventData()));
                    if (go?.GetComponent<Slider>() is Slider slider) slider.value = Number(rest);
                    else if (go?.GetComponent<Scrollbar>() is Scrollbar bar) bar.value = Number(rest);
                    else Print("No active slider or scrollbar named " + pair[0]);
                    break;
                case "enter": Pointer<IPointerEnterHandler>(arg, h => h.OnPointerEnter(new PointerEventData())); break;
                case "exit": Pointer<IPointerExitHandler>(arg, h => h.OnPointerExit(new PointerEventData())); break;
                case "drag": Pointer<IEndDragHandler>(arg, h => h.OnEndDrag(new PointerEventData())); break;
                case "press":
                case "move":
                case "release":
                    Input.Mouse(new Vector3(Number(pair[0]), Number(rest), 0), words[0] == "press", words[0] == "release");
                    break;
                case "key": Input.keys.Add(Enum.Parse<KeyCode>(arg)); break;
                case "wait":
                    for (int i = (int)Math.Round(Number(arg) * 60); i > 0 && !HasQuit; i--) Frame();
                    return;
                case "show": Console.Write(Show()); break;
                case "quit": HasQuit = true; return;
                default: Print("Unknown command: " + line); return;
            }
            Frame();
        }

        // The player: plays the first scene, then one command a line until quit or the input ends.
        public static void Main(string scene, TextReader input)
        {
            Load(scene);
            Frame();
            string line;
            while (!HasQuit && (line = input.ReadLine()) != null)
                if (line.Trim().Length > 0) Run(line);
        }
    }
}
