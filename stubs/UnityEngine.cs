// Stand-in for the Unity engine, which is not on these machines: only the members that the scripts
// and the example call, doing the small real work they rest on. No physics, rendering or audio.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z);
    public record struct Quaternion(float x, float y, float z, float w);

    public class GameObject
    {
        public string name;
        public string tag;
        public Transform transform;
        public bool activeSelf = true;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // This only sets the flag and runs no Awake or OnEnable, unlike Unity, which runs them
            // when an object is first activated.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is Camera camera)
                Camera.main = camera;
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        //  Calls the named method, private or public, on each of this object's scripts
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A method with no receiver is skipped silently here, whereas Unity by default
                // logs an error.
                if (method != null)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string name { get { return gameObject.name; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        //  Timers are kept here so that they stay alive
        List<Timer> invokes = new List<Timer>();

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // These timers fire on pool threads and ignore Time.timeScale, unlike Unity's Invoke,
            // which runs on the main thread and pauses when time is scaled to 0.
            invokes.Add(new Timer(_ => method.Invoke(this, null), null, (int)(time * 1000), (int)(repeatRate * 1000)));
        }

        /// <summary>
        /// Empty here, unlike Unity, which stops the named coroutine.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
        List<Transform> children = new List<Transform>();

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string childName)
        {
            return children.Find(c => c.name == childName);
        }
    }

    public class Camera : Component
    {
        public static Camera main;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) ? (int)v : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) ? (string)v : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return Math.Min(a, b); }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("play " + clip.name); }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collider collider;
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill;
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
            Debug.Log("load scene " + sceneName);
        }

        public static Scene GetActiveScene() { return active; }
    }
}
