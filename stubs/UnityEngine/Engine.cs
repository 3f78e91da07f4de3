// Stand-in for the Unity engine (not Unity's code): the player loop, coroutines, scenes, input,
// time, randomness, resources and logging, with the few members the host's part calls (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        internal static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static string pendingScene;
        internal static int building;
        internal static double now;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (name != "OnRenderImage" ? m.GetParameters().Length == 0 : m.GetParameters().Length == 2));
                if (found != null) break;
            }
            return methods[(type, name)] = found;
        }

        internal static bool Send(Component c, string name, params object[] args)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            Guard(() => m.Invoke(c, args.Length == 0 ? null : args));
            return true;
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void Guard(System.Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException t ? t.InnerException : e;
                Host.exceptions.Add(inner);
                Debug.LogException(inner);
            }
        }

        // Calls Awake / OnEnable / OnDisable where an object's place in the active hierarchy changed.
        internal static void Refresh(GameObject go)
        {
            if (building > 0 || go == null || !go.inScene) return;
            bool active = go.activeInHierarchy;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (active && go.activeInHierarchy)
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Send(c, "Awake");
                    }
                    if (c.isEnabled && !c.enabledCalled && go.activeInHierarchy)
                    {
                        c.enabledCalled = true;
                        if (c is MonoBehaviour mb && !mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
                        Send(c, "OnEnable");
                    }
                }
                if (c.enabledCalled && !(c.isEnabled && go.activeInHierarchy))
                {
                    c.enabledCalled = false;
                    if (!go.activeInHierarchy && c is MonoBehaviour mb) StopCoroutines(mb);
                    Send(c, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static GameObject Instantiate(GameObject original, Transform parent, Vector3? position, Quaternion rotation)
        {
            // Only objects with a recipe can be instantiated, and the clone is rebuilt by
            // rerunning the recipe, so only the name carries over from the original, unlike
            // Unity's Instantiate, which copies any object.
            if (original.recipe == null) throw new ArgumentException("the stand-in instantiates prefabs only: " + original.name);
            GameObject clone;
            building++;
            try
            {
                clone = original.recipe();
            }
            finally
            {
                building--;
            }
            clone.name = original.name;
            var local = clone.transform.localPosition;
            clone.transform.Attach(parent);
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation;
            }
            else
            {
                clone.transform.localPosition = local;
            }
            Refresh(clone);
            return clone;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            destroys.Add((obj, now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                go.dying = true;
                Refresh(go);
                go.transform.Attach(null);
                Tear(go);
            }
            else if (obj is Component c)
            {
                if (c.enabledCalled)
                {
                    c.enabledCalled = false;
                    Send(c, "OnDisable");
                }
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        private static void Tear(GameObject go)
        {
            go.inScene = false;
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToArray())
                Tear(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(co => co.owner == (object)owner);
        }

        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Host.exceptions.Add(e);
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            // Any yielded value other than WaitForSeconds, including a Coroutine, resumes on the
            // next frame, unlike Unity, which waits for a yielded Coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? now + wait.seconds - 1e-6 : now + Time.deltaTime / 2;
        }

        internal static void Step()
        {
            now += Time.deltaTime;

            foreach (var mb in pendingStart.ToArray())
            {
                if (mb.destroyed)
                {
                    pendingStart.Remove(mb);
                }
                else if (mb.enabledCalled)
                {
                    pendingStart.Remove(mb);
                    mb.started = true;
                    Send(mb, "Start");
                }
            }

            foreach (var c in LiveComponents().ToArray())
                if (c is MonoBehaviour mb && mb.started && mb.enabledCalled && !mb.destroyed)
                    Send(mb, "Update");

            foreach (var co in coroutines.ToArray())
                if (coroutines.Contains(co) && now >= co.resumeAt)
                    Advance(co);

            foreach (var c in LiveComponents().ToArray())
            {
                if (c is Animator animator && animator.enabledCalled) animator.Tick(Time.deltaTime);
                if (c is AudioSource source) source.Tick(Time.deltaTime);
            }

            foreach (var cam in LiveComponents().OfType<Camera>().Where(cam => cam.enabledCalled).ToArray())
                cam.Render();

            foreach (var due in destroys.Where(d => now >= d.due - 1e-6).ToArray())
            {
                destroys.Remove(due);
                DestroyNow(due.target);
            }

            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }

            Input.EndFrame();
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            foreach (var go in Hierarchy())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        yield return c;
        }

        internal static List<GameObject> Hierarchy()
        {
            var list = new List<GameObject>();
            void Walk(GameObject go)
            {
                list.Add(go);
                foreach (var child in go.transform.children.ToArray())
                    Walk(child.gameObject);
            }
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray())
                Walk(go);
            return list;
        }

        internal static void LoadNow(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out var recipe))
            {
                Debug.LogError("Scene '" + sceneName + "' is not registered");
                return;
            }
            foreach (var root in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToArray())
                DestroyNow(root);
            int first = objects.Count;
            building++;
            try
            {
                recipe();
            }
            finally
            {
                building--;
            }
            foreach (var go in objects.Skip(first).Where(o => o.transform.parent == null).ToArray())
                Refresh(go);
        }
    }

    // What the host's part (scenes, input, screen) drives; no Unity counterpart.
    public static class Host
    {
        public static readonly List<Exception> exceptions = new List<Exception>();
        internal static GameObject hovered;

        // Ends the running game, as quitting the application would: every object goes, kept ones too.
        public static void Quit()
        {
            foreach (var root in Engine.objects.Where(o => o.transform.parent == null).ToArray())
                Engine.DestroyNow(root);
            Engine.coroutines.Clear();
            Engine.destroys.Clear();
            Engine.pendingStart.Clear();
            Engine.pendingScene = null;
            Input.EndFrame();
            Input.position = Vector3.zero;
            hovered = null;
        }

        public static void RegisterScene(string sceneName, System.Action recipe) => Engine.scenes[sceneName] = recipe;
        public static void Step() => Engine.Step();

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++) Engine.Step();
        }

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);
        public static void ReleaseMouseButton() => Input.mouseUp = true;
        public static void MoveMouse(Vector3 position) => Input.position = position;

        public static void Hover(GameObject target)
        {
            if (hovered != null)
                foreach (var handler in hovered.components.OfType<IPointerExitHandler>().ToArray())
                    Engine.Guard(() => handler.OnPointerExit(new PointerEventData(EventSystem.current)));
            hovered = target;
            if (target != null)
                foreach (var handler in target.components.OfType<IPointerEnterHandler>().ToArray())
                    Engine.Guard(() => handler.OnPointerEnter(new PointerEventData(EventSystem.current)));
        }

        // Every object of the scene, parents before their children.
        public static IEnumerable<GameObject> Objects() => Engine.Hierarchy();
        public static IEnumerable<Component> Components(GameObject go) => go.components.ToArray();
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 second, unlike Unity, where deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
        Z = 122,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseUp;
        internal static Vector3 position;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Only button 0 can report a release; any other button index always gives false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static Vector3 mousePosition => position;

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseUp = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 960 by 540, unlike Unity, which reports the actual screen or window size.
        /// </summary>
        public static int width => 960;
        public static int height => 540;
    }

    public static class Debug
    {
        /// <summary>
        /// All three methods write to standard error rather than to Unity's console.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);
        public static float value => (float)generator.NextDouble();
        /// <summary>
        /// NextDouble stays below 1, so this float Range never quite reaches maxInclusive, unlike
        /// Unity's inclusive maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>
        /// Reads a file named path plus .txt from a Resources folder beside the running program and
        /// returns it as a TextAsset, unlike Unity, which loads built assets of any type.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>
    /// Empty here, unlike Unity's Assert, which has assertion methods.
    /// </summary>
    public static class Assert { }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
