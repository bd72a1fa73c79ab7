// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine, UnityEngine.UI):
// time, keys, stored preferences, levels, logging, resources, sound, rendering, a plain rigid
// body over a flat ground, collisions and UI text. Nothing is drawn or heard: sound and links
// are printed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1, deltaTime, unscaledDeltaTime, time;
        public static float fixedDeltaTime = Host.step;
    }

    public enum KeyCode { W, A, D, UpArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static int targetFrameRate;
        public static void LoadLevel(string name) => Host.Load(name);
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: would open " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit: the program would close here");
            Host.quitting = true;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild;
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>The file of that name, any extension, under Resources/ beside the program; else null.</summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0;
            return found ? new Texture { name = path } : null;
        }
    }

    public class Texture : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Prints when it starts to play and counts as playing for a second.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1;
        float playsUntil = -1;
        public bool isPlaying => Time.time < playsUntil;

        public void Play()
        {
            if (!isPlaying) Debug.Log("Sound " + name + " plays");
            playsUntil = Time.time + 1;
        }
    }

    public enum ForceMode { Force, Impulse }

    /// <summary>
    /// A body of mass 1, integrated each physics step: gravity pulls it to a flat ground at y = 0,
    /// where it stops falling and its spin soon dies; drag slows it.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, angularDrag = 0.05f, maxAngularVelocity = 7;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);

        public void AddRelativeTorque(Vector3 torque)
        {
            if (!isKinematic) angularVelocity += transform.TransformDirection(torque) * Time.fixedDeltaTime;
        }

        internal void Step()
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            velocity = (velocity + Vector3.down * 9.81f * dt) * Math.Max(0, 1 - drag * dt);
            angularVelocity *= 1 - angularDrag * dt;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity *= maxAngularVelocity / angularVelocity.magnitude;
            var p = transform.position + velocity * dt;
            if (p.y <= 0)
            {
                p.y = 0;
                velocity.y = Math.Max(0, velocity.y);
                angularVelocity *= 0.8f;
            }
            transform.position = p;
            float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (turn > 0) transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component { }

    public struct ContactPoint
    {
        public Collider thisCollider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class ParticleEmitter : Component { }

    public class TextMesh : Component { }

    public class FixedJoint : Component { }

    public struct Color { }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
