// A stand-in for the Unity engine, not the engine: objects, scripts, frames, coroutines and scenes,
// with no physics simulation and no rendering. The host (example/) builds scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            // Components are copied field by field with MemberwiseClone, so a field holding a
            // component of the original still points at the original. Unity instead remaps
            // references inside the cloned object to the copy.
            foreach (var c in original.components.Skip(1))
            {
                copy.components.Add(c.CopyTo(copy));
            }
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            Engine.destroys[obj] = Engine.time + t;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// A method name that no script defines is skipped silently here. Unity's default
        /// SendMessage requires a receiver and logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(b, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(g => g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour b)
            {
                b.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, routine = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    /// <summary>The host's part: scenes built in code, frames, and the loaded scene's objects.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
        }

        public const float frameTime = 1f / 64;
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
        internal static float time;
        internal static int loading = -1;
        internal static Scene scene;

        public static IEnumerable<GameObject> Active()
        {
            return objects.ToList().Where(g => g.activeSelf);
        }

        public static void Register(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>An object kept out of the scene, as a prefab is: Instantiate copies it in.</summary>
        public static GameObject Template(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>One frame: Start, Update, coroutines, then destroys and a scene load.</summary>
        public static void Frame(bool press = false)
        {
            Time.deltaTime = frameTime;
            Input.press = press;
            var waiting = routines.ToList();
            foreach (var b in Scripts().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var b in Scripts().Where(b => b.started))
            {
                Call(b, "Update", null);
            }
            foreach (var r in waiting.Where(r => routines.Contains(r) && time >= r.resumeAt))
            {
                Step(r);
            }
            foreach (var d in destroys.Where(d => d.Value <= time).ToList())
            {
                destroys.Remove(d.Key);
                objects.Remove(d.Key);
                routines.RemoveAll(r => r.owner.gameObject == d.Key);
            }
            Input.press = false;
            time += frameTime;
            if (loading >= 0)
            {
                Load(scenes[loading].name);
            }
        }

        /// <summary>Drops the scene's objects and builds the scene registered under that name.</summary>
        public static void Load(string sceneName)
        {
            loading = -1;
            scene = new Scene { name = sceneName, buildIndex = scenes.FindIndex(s => s.name == sceneName) };
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            scenes[scene.buildIndex].build();
        }

        /// <summary>One IMGUI pass, as the screen is drawn after a frame.</summary>
        public static void GUI()
        {
            foreach (var b in Scripts().Where(b => b.started))
            {
                Call(b, "OnGUI", null);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return Active().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().Where(b => b.enabled);
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (r.routine.MoveNext())
                {
                    r.resumeAt = time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0);
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            routines.Remove(r);
        }

        internal static void Call(MonoBehaviour b, string method, object value)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return Engine.scene;
        }

        public static void LoadScene(string sceneName)
        {
            // An unregistered name gives index -1, which Frame reads as no load pending, so
            // nothing happens. Unity logs an error for a scene that is not in the build.
            LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.loading = sceneBuildIndex;
        }
    }
}
