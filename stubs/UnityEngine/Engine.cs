// A plain stand-in of the Unity engine's services (UnityEngine): time, input, levels, resources,
// saved preferences, physics queries and the components and assets the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public enum KeyCode { Escape }

    public static class Time
    {
        public static float timeScale = 1.0f;
        public static float time;
        public static float deltaTime { get { return Host.FrameTime * timeScale; } }
    }

    public static class Input
    {
        internal static KeyCode? sKeyUp;
        internal static bool sDown, sHeld, sUp;
        public static Vector3 mousePosition;
        public static bool GetKeyUp(KeyCode key) { return sKeyUp == key; }
        public static bool GetMouseButtonDown(int button) { return sDown; }
        public static bool GetMouseButton(int button) { return sHeld; }
        public static bool GetMouseButtonUp(int button) { return sUp; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName;
        public static void Quit() { Host.QuitRequested = true; }
        // levels load at the end of the frame, as in the engine
        public static void LoadLevel(string name) { Host.sPendingLevels.Add(name); }
        public static void LoadLevelAdditive(string name) { Host.sPendingLevels.Add("+" + name); }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return sAssets.TryGetValue(path, out asset) ? asset : null;
        }

        // an unregistered sound, texture or text is a blank placeholder
        public static Object Load(string path, Type type)
        {
            Object asset = Load(path);
            if (asset == null && type.IsSubclassOf(typeof(Object)) && !type.IsSubclassOf(typeof(Component)))
            {
                asset = (Object)Activator.CreateInstance(type);
                asset.name = path;
            }
            return asset;
        }

        public static void UnloadUnusedAssets() { }
    }

    // kept in a file (each value appended, the last one wins), so what one run saves the next run loads
    public static class PlayerPrefs
    {
        public static string Path = "PlayerPrefs.prefs";
        static Dictionary<string, string> sValues;

        static Dictionary<string, string> Values
        {
            get
            {
                if (sValues == null)
                {
                    sValues = new Dictionary<string, string>();
                    if (File.Exists(Path))
                    {
                        foreach (string line in File.ReadAllLines(Path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) sValues[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return sValues;
            }
        }

        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.AppendAllText(Path, key + "\t" + value + "\n");
        }

        public static int GetInt(string key, int defaultValue) { string v = Get(key); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key);
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, (value ?? string.Empty).Replace("\n", " ")); }

        public static void DeleteAll()
        {
            sValues = new Dictionary<string, string>();
            File.Delete(Path);
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // the nearest collider the segment crosses; each collider is a sphere round its transform
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = end - start;
            float length = dir.magnitude;
            if (length <= 0) return false;
            dir = dir / length;
            bool found = false;
            foreach (GameObject go in Host.sObjects.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider col in go.GetComponents<Collider>())
                {
                    if (!col.enabled) continue;
                    Vector3 toCenter = go.transform.position - start;
                    float along = Vector3.Dot(toCenter, dir);
                    float d2 = Vector3.Dot(toCenter, toCenter) - along * along;
                    float r2 = col.radius * col.radius;
                    if (d2 > r2) continue;
                    float t = Math.Max(0, along - (float)Math.Sqrt(r2 - d2));
                    if (t > length || along + Math.Sqrt(r2 - d2) < 0) continue;
                    if (!found || t < hitInfo.distance)
                    {
                        hitInfo = new RaycastHit { transform = go.transform, collider = col, distance = t };
                        found = true;
                    }
                }
            }
            return found;
        }
    }

    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Material : Object { public Texture mainTexture; }
    public class TextAsset : Object { public string text = string.Empty; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1.0f;
        public bool isPlaying;
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        // the sound output keeps the last sound effect played over the others
        public void PlayOneShot(AudioClip clip) { Host.LastSound = clip; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
        }

        // a plain top-down view: screen x, y over ground x, z
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public class Renderer : Behaviour { public Material material = new Material(); }
    public class SkinnedMeshRenderer : Renderer { }
    public class Collider : Behaviour { public float radius = 0.5f; }
    public class ParticleSystem : Component { public float duration = 1.0f; }
}
