// Stand-in for the Unity engine (not Unity itself): the plain components, input, time, the
// application, the camera's raycast and the log that the game's scripts call.
using System;
using System.IO;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = new Color(1.0f, 1.0f, 1.0f);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1.0f, 1.0f, 1.0f);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Plays nothing: what would be heard is logged.</summary>
    public class AudioSource : Component
    {
        public void Play()
        {
            Debug.Log("Music started (" + name + ")");
        }

        public void Stop()
        {
            Debug.Log("Music stopped (" + name + ")");
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode { Escape, Menu, JoystickButton5 }

    public enum TouchPhase { Began, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Reports what the host fed for the current frame.</summary>
    public static class Input
    {
        internal static bool mouseDown, mouseUp;
        internal static KeyCode? key;
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode k) => key == k;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        internal static void Reset()
        {
            mouseDown = mouseUp = false;
            key = null;
            touches = new Touch[0];
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android, WP8Player }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath => Directory.GetCurrentDirectory();

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Player.pendingLevel = name;
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        /// <summary>A screen point's x and y are world x and y; the ray runs along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active object whose BoxCollider, centred on it, holds the ray's x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            foreach (GameObject go in Player.scene)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                Vector3 p = go.transform.position;
                float distance = p.z - ray.origin.z;
                if (box != null && go.activeInHierarchy && distance >= 0.0f && distance <= maxDistance
                    && Math.Abs(p.x - ray.origin.x) <= box.size.x / 2 && Math.Abs(p.y - ray.origin.y) <= box.size.y / 2
                    && (hitInfo.transform == null || p.z < hitInfo.transform.position.z))
                {
                    hitInfo.transform = go.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public static class Debug
    {
        /// <summary>Prints the line and keeps it in Player.log.</summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Player.log.Add(message.ToString());
        }
    }
}
