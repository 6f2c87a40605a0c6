// Plain stand-in of the Unity engine's other classes, written for this project (not Unity's code):
// plain data with no physics simulation, no drawing and no sound. Host sets what the player would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Host.Step;
        public static float fixedDeltaTime { get; internal set; } = Host.Step;
    }

    public enum KeyCode
    {
        B,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Host.mousePosition; }
        }

        public static Touch[] touches
        {
            get { return Host.touches; }
        }

        public static Vector3 acceleration
        {
            get { return Host.acceleration; }
        }

        public static float GetAxis(string axisName)
        {
            return Host.axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keyDownFrame.TryGetValue(key, out int down) && down == Host.frame;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            // A key press lasts one frame here: GetKeyUp turns true on the frame right after
            // GetKeyDown, whereas Unity reports key-up only on the frame the key is actually
            // released.
            return Host.keyDownFrame.TryGetValue(key, out int down) && down + 1 == Host.frame;
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is tracked in this stub; Unity also reports the right and middle
            // buttons (1 and 2).
            return button == 0 && Host.mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Host.mouseHeld && !Host.mouseHeldLastFrame;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        // The level loads at the end of the frame.
        public static void LoadLevel(string name)
        {
            Host.pendingLevel = name;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this in-memory dictionary and Host.Reset clears them, unlike Unity,
        /// which keeps PlayerPrefs between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // No device vibrates in this stub; each call only adds one to Host.Vibrations.
            Host.Vibrations++;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class Random
    {
        public static int Range(int min, int max)
        {
            return max <= min ? min : Host.random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)Host.random.NextDouble() * (max - min);
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            // Reads the memory the .NET garbage collector may use, in MiB, instead of the device's
            // physical memory that Unity reports.
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy && camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public float maxDistance = 500f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only a flag is set and no sound plays; isPlaying stays true until Stop, unlike
            // Unity, where a non-looping clip stops playing by itself when it ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public float mass = 1f;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;
        }
    }

    public struct JointSpring
    {
    }

    public struct WheelFrictionCurve
    {
    }

    public struct WheelHit
    {
        public Vector3 point;
    }

    public class WheelCollider : Component
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public JointSpring suspensionSpring;
        public WheelFrictionCurve forwardFriction;
        public WheelFrictionCurve sidewaysFriction;
        public float steerAngle;
        public float motorTorque;
        public float brakeTorque;
        public float rpm;

        // The only ground is the plane y = 0.
        public bool GetGroundHit(out WheelHit hit)
        {
            Vector3 center = transform.position;
            hit = new WheelHit { point = new Vector3(center.x, 0f, center.z) };
            return center.y >= 0f && center.y <= radius + suspensionDistance;
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class CanvasRenderer : Component
    {
        public bool isMask;
        private float alpha = 1f;

        public void SetAlpha(float value)
        {
            alpha = value;
        }

        public float GetAlpha()
        {
            return alpha;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1f;
    }
}
