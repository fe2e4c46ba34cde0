// Stand-in for the Unity engine's player loop and services (the engine can't be had here):
// EngineLoop runs the frames (Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate) with
// game time advancing by a fixed step; Time, Input, Screen, Application, SystemInfo, Debug and GL
// hold what the game reads. Called members only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Game time that one frame advances, in seconds.</summary>
        public const float FrameTime = 0.02f;
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static long frameCount;
        /// <summary>Exceptions thrown by callbacks and coroutines; logged, and the frame goes on, as in the engine.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }
        internal static void Unregister(MonoBehaviour mb) { behaviours.Remove(mb); }

        private static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        private static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                var inner = e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Debug.LogError(inner.ToString());
            }
        }

        public static void RunFrame()
        {
            frameCount++;
            Time.deltaTime = FrameTime;
            Time.time = (float)(frameCount * (double)FrameTime);
            var all = behaviours.ToArray();
            foreach (var mb in all)
                if (Live(mb) && !mb.started) { mb.started = true; Guard(() => mb.Call("Start")); }
            foreach (var name in new[] { "FixedUpdate", "Update" })
                foreach (var mb in all)
                    if (mb.started && Live(mb) && mb.Has(name)) Guard(() => mb.Call(name));
            foreach (var mb in all)
            {
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                Guard(mb.RunInvokes);
                foreach (var co in mb.coroutines.ToArray())
                    if (!co.done && co.frame < frameCount && co.resumeAt <= Time.time + 1e-4f && (co.waitFor == null || co.waitFor.done))
                        Step(co, mb);
            }
            foreach (var mb in all)
                if (mb.started && Live(mb) && mb.Has("LateUpdate")) Guard(() => mb.Call("LateUpdate"));
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Run(float seconds)
        {
            long frames = (long)Math.Round(seconds / FrameTime);
            for (long i = 0; i < frames; i++) RunFrame();
        }

        /// <summary>Resumes a coroutine until its next yield: null or a number waits a frame, WaitForSeconds game time, a Coroutine its end; an enumerator runs nested.</summary>
        internal static void Step(Coroutine co, MonoBehaviour owner)
        {
            co.waitFor = null;
            co.frame = frameCount;
            while (co.stack.Count > 0 && !co.done)
            {
                var e = co.stack.Peek();
                bool moved = false;
                Guard(() => moved = e.MoveNext());
                if (!moved) { co.stack.Pop(); continue; }
                object y = e.Current;
                if (y is System.Collections.IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is Coroutine c) { co.waitFor = c; return; }
                co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : Time.time;
                return;
            }
            co.done = true;
            owner.coroutines.Remove(co);
        }

        /// <summary>Calls an application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) on every awake behaviour.</summary>
        public static void Send(string message, params object[] args)
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.Has(message)) Guard(() => mb.Call(message, args));
        }

        /// <summary>Quits as the app does: OnApplicationQuit, then every object is destroyed (OnDisable, OnDestroy).</summary>
        public static bool HasQuit { get; private set; }

        public static void Quit()
        {
            HasQuit = true;
            Send("OnApplicationQuit");
            Guard(GameObject.ClearScene);
            behaviours.Clear();
            PlayerPrefs.Save();
        }

        /// <summary>Starts anew: an empty scene at time 0 (each test's run).</summary>
        public static void Reset()
        {
            GameObject.ClearScene();
            behaviours.Clear();
            Errors.Clear();
            HasQuit = false;
            frameCount = 0;
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
            Input.SetMouseButton(0, false);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        private static readonly bool[] buttons = new bool[3];
        public static bool multiTouchEnabled { get; set; }
        /// <summary>The pointer on the screen, in pixels; the start moves it to drag.</summary>
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static void SetMouseButton(int button, bool down) { buttons[button] = down; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "stand-in"; } }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public static class Debug
    {
        /// <summary>Log lines go to standard error when UNITY_LOG=1; errors always do.</summary>
        public static bool Enabled = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
        public static void Log(object message) { if (Enabled) Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>The Java bridge answers as on a device without Android: it can't be made.</summary>
    public sealed class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { throw new NotSupportedException("AndroidJavaClass: no Android here (" + className + ")"); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }
}
