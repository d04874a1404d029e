// Stand-in for Unity: the engine's frames, time, application, log, random numbers and JSON, with
// the behaviour that the game's scripts rely on. Engine belongs to the stand-in alone: it lets the
// host run frames, send the app to the background and start again from an empty scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(float time, Object obj)> destroys = new List<(float, Object)>();
        static bool running;

        // Every object in the scene, in the order it was made.
        public static IReadOnlyList<GameObject> objects => scene;

        public static void Frame(float seconds)
        {
            running = true;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (GameObject go in scene.ToList())
                if (go.activeInHierarchy) WakeComponents(go);
            List<Component> due;
            while ((due = Active().Where(c => !c.started).ToList()).Count > 0)
                foreach (Component component in due)
                {
                    component.started = true;
                    Call(component, "Start");
                }
            foreach (Component component in Active().ToList())
                if (!component.destroyed && component.gameObject.activeInHierarchy) Call(component, "Update");
            foreach (var destroy in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                if (destroy.obj is GameObject go && !go.destroyed)
                {
                    go.transform.SetParent(null);
                    Erase(go);
                }
            }
        }

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void Reset()
        {
            foreach (GameObject go in scene.ToList()) Erase(go);
            destroys.Clear();
            running = false;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        internal static void Broadcast(string method, params object[] args)
        {
            foreach (Component component in Active().ToList()) Call(component, method, args);
        }

        static IEnumerable<Component> Active() => scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components);

        static void Erase(GameObject go)
        {
            scene.Remove(go);
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform.children) Erase(child.gameObject);
        }

        // Lifecycle methods and messages are found by name, whatever their access.
        internal static void Call(object target, string method, params object[] args)
        {
            for (Type type = target.GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, Fields);
                if (info != null)
                {
                    info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }

        // Once frames run, what becomes active is woken at once.
        internal static void Wake(GameObject go)
        {
            if (!running || !go.activeInHierarchy) return;
            WakeComponents(go);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        static void WakeComponents(GameObject go)
        {
            foreach (Component component in go.components.ToList())
            {
                if (!component.awoken)
                {
                    component.awoken = true;
                    Call(component, "Awake");
                }
                if (!component.enabledSent)
                {
                    component.enabledSent = true;
                    Call(component, "OnEnable");
                }
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Component component in go.components) component.enabledSent = false;
            foreach (Transform child in go.transform.children) Sleep(child.gameObject);
        }

        internal static T Copy<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = Clone(source, map);
            root.name = source.name + "(Clone)";
            // The copy is always made active, unlike Unity, whose Instantiate keeps the original's
            // active state. The scene's prefabs are inactive, so here their copies start running.
            root.activeSelf = true;
            if (position.HasValue) root.transform.position = position.Value;
            root.transform.SetParent(parent);
            // References into the original's hierarchy point to the matching part of the copy.
            foreach (Component copy in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type type = copy.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(Fields))
                    {
                        object value = field.GetValue(copy);
                        if (value is Object part && map.TryGetValue(part, out Object mapped)) field.SetValue(copy, mapped);
                        else if (value is UnityEvent unityEvent) field.SetValue(copy, unityEvent.Copy());
                    }
            Wake(root);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.Clone();
                clone.awoken = clone.enabledSent = clone.started = false;
                map[component] = copy.Attach(clone);
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum SystemLanguage { English, Korean }

    public static class Application
    {
        static string dataPath;

        // Settable here, so that a test can save into a folder of its own.
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "ArcheryGame");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static string streamingAssetsPath => System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English;

        /// <summary>
        /// Only broadcasts OnApplicationQuit and returns; nothing shuts down, unlike Unity, where
        /// Quit ends the player.
        /// </summary>
        public static void Quit() => Engine.Broadcast("OnApplicationQuit");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is left out.
        public static int Range(int min, int max) => random.Next(min, max);

        // Both ends are included.
        public static float Range(float min, float max) => min + (max - min) * (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1));
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json writes public properties and public fields and skips private fields,
        /// even those marked [SerializeField]. This is unlike Unity's JsonUtility, which writes
        /// serialized fields and no properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}
