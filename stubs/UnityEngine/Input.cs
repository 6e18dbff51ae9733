// Stand-in for Unity's Input, Touch and Camera: the host presses a mouse; the camera maps screen points to world points 1:1.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

    public static class Input
    {
        static bool held, down, up;
        static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Keys always read false in this stub, while Unity reports the keyboard. Only mouse button
        /// 0 is driven, through Press and Release.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKey(KeyCode key) => false;
        public static bool anyKeyDown => down;
        public static bool multiTouchEnabled { get; set; }

        internal static void Press(Vector3 pos) { mousePosition = pos; held = true; down = true; }
        internal static void Release() { held = false; up = true; }
        internal static void EndFrame() { down = false; up = false; }
        internal static void Clear() { held = down = up = false; mousePosition = Vector3.zero; touches.Clear(); }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    /// <summary>Orthographic; a screen point is the world point (x, y).</summary>
    public class Camera : Behaviour
    {
        static Camera mainCamera;
        public static Camera main
        {
            get
            {
                if (mainCamera != null && mainCamera.gameObject.activeInHierarchy) return mainCamera;
                foreach (var g in Engine.LiveObjects())
                    if (g.activeInHierarchy && g.tag == "MainCamera" && g.TryGetComponent(out Camera c)) return mainCamera = c;
                // When no active object tagged MainCamera has a Camera, this stub creates one.
                // Unity returns null instead.
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                return mainCamera = go.AddComponent<Camera>();
            }
        }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; } = Color.black;
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x, p.y, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x, p.y, p.z);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}
