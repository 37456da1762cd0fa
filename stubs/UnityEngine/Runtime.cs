// Stand-in for the Unity engine, which can't be had here: time, input, screen, application, log,
// sound, camera and GUI. Nothing is rendered or played: what is asked is printed.
using System;
using System.Linq;

namespace UnityEngine {
    public static class Time {
        public static int frameCount { get; internal set; }
        public static float deltaTime { get { return 1 / 60f; } }
        public static float time { get { return frameCount / 60f; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>
    /// Answers with the touches and keys that the host set for this frame.
    /// </summary>
    public static class Input {
        public static int touchCount { get { return Host.touches.Count; } }

        public static Touch GetTouch(int index) {
            return Host.touches[index];
        }

        public static bool GetKey(KeyCode key) {
            return Host.keys.Contains(key);
        }
    }

    public static class Screen {
        public static int width = 1280;
        public static int height = 720;
        public static bool lockCursor;
    }

    /// <summary>
    /// Quit, OpenURL and LoadLevel print what they were asked and remember it for the host.
    /// </summary>
    public static class Application {
        public static int targetFrameRate;
        public static bool quitRequested;
        public static string openedURL;
        public static int loadedLevel;

        public static void Quit() {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }

        public static void OpenURL(string url) {
            Debug.Log("Application.OpenURL " + url);
            openedURL = url;
        }

        public static void LoadLevel(int index) {
            Debug.Log("Application.LoadLevel " + index);
            loadedLevel = index;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public class AudioClip : Object {
    }

    public class Texture2D : Object {
    }

    public class Sprite : Object {
    }

    public class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip) {
            Debug.Log("PlayOneShot " + clip.name);
        }
    }

    public static class GUI {
        public static void DrawTexture(Rect position, Texture2D image) {
        }
    }

    public class Camera : Behaviour {
        public float fieldOfView = 60;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera); }
        }

        /// <summary>
        /// The point position.z units in front of the camera, through the screen point x, y.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
