// Stand-in for Unity's engine (UnityEngine): the frame driver, time, input, screen, application and
// assets. PlayerLoop is the host's own, not Unity's: the host calls Frame() where Unity runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// Start before a component's first Update, Update, tweens, coroutines at the end of the
        /// frame, then destruction. A release lasts this one frame.
        /// </summary>
        public static void Frame()
        {
            List<Component> live = Live();

            foreach (Component component in live)
            {
                if (!component.started)
                {
                    component.started = true;
                    component.Send("Start");
                }
            }

            foreach (Component component in live)
                component.Send("Update");

            LeanTween.Update();

            IEnumerator[] waiting = coroutines.ToArray();
            coroutines.Clear();
            foreach (IEnumerator routine in waiting)
            {
                if (routine.MoveNext())
                    coroutines.Add(routine);
            }

            foreach (GameObject gameObject in destroyed)
            {
                gameObject.transform.SetParent(null);
                roots.Remove(gameObject);
            }

            destroyed.Clear();
            Input.mouseUp = false;
        }

        /// <summary>
        /// Empties the scene, the assets and the tweens for the next run.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            destroyed.Clear();
            coroutines.Clear();
            Resources.assets.Clear();
            LeanTween.tweens.Clear();
        }

        internal static List<Component> Live()
        {
            var live = new List<Component>();
            foreach (GameObject root in roots.ToArray())
            {
                if (root.active)
                    root.ForEach(live.Add);
            }

            return live;
        }
    }

    public static class Time
    {
        public const float deltaTime = 1f / 60f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>
        /// Stand-in only: the host sets it for a release; it lasts one frame.
        /// </summary>
        public static bool mouseUp;

        public static bool GetMouseButtonUp(int button)
        {
            return mouseUp;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static bool isEditor => false;

        public static SystemLanguage systemLanguage
        {
            get
            {
                string culture = CultureInfo.CurrentUICulture.Name;
                if (!culture.StartsWith("zh"))
                    return SystemLanguage.English;
                if (culture == "zh")
                    return SystemLanguage.Chinese;

                bool traditional = culture.Contains("Hant") || culture.EndsWith("TW") || culture.EndsWith("HK") || culture.EndsWith("MO");
                return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

        /// <summary>
        /// Stand-in only: the host registers assets by path. A GameObject becomes a prefab, outside
        /// the scene.
        /// </summary>
        public static void Add(string path, params Object[] items)
        {
            foreach (GameObject prefab in items.OfType<GameObject>())
                PlayerLoop.roots.Remove(prefab);

            assets[path] = items;
        }

        /// <summary>
        /// The same shared asset every time; a component type gives that component of the prefab.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            foreach (Object asset in assets[path])
            {
                if (type.IsInstanceOfType(asset))
                    return asset;
                if (asset is GameObject prefab && prefab.GetComponent(type) is Component component)
                    return component;
            }

            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets[path].OfType<T>().ToArray();
        }

        /// <summary>
        /// Nothing to free here: assets stay registered, with the changes the scripts made.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }
}
