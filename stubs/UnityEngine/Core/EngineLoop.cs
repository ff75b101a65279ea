// Stand-in for the Unity engine: the frame loop. The host calls EngineLoop.RunFrame() once a frame; it advances
// Time, runs Start, Update, coroutines and LateUpdate of the active behaviours and the cameras' render callbacks
// (nothing is drawn), then the frame's destroys.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> s_Registered = new HashSet<MonoBehaviour>();
        private static readonly List<(Object target, float time)> s_Destroys = new List<(Object, float)>();
        private static readonly List<Action> s_FramePollers = new List<Action>();
        private static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        private static double s_LastFrameRealTime = -1;

        // Seconds of game time per frame; 0 (the default) advances by the real time elapsed since the last frame.
        public static float FixedStep { get; set; }

        // True once Application.Quit was called; the host ends its loop on it.
        public static bool QuitRequested { get; internal set; }

        internal static void Register(MonoBehaviour behaviour)
        {
            if (s_Registered.Add(behaviour))
                s_Behaviours.Add(behaviour);
        }

        internal static void Unregister(MonoBehaviour behaviour)
        {
            if (s_Registered.Remove(behaviour))
                s_Behaviours.Remove(behaviour);
        }

        internal static void QueueDestroy(Object target, float delay)
        {
            if (delay <= 0f && target.m_DestroyQueued)
                return;
            if (delay <= 0f)
                target.m_DestroyQueued = true;
            s_Destroys.Add((target, Time.time + Math.Max(0f, delay)));
        }

        // Work other engine parts do once a frame on the main thread (finished web requests, saving prefs).
        internal static void AddFramePoller(Action poll) => s_FramePollers.Add(poll);

        // Runs the action on the main thread at the start of the next frame (engine callbacks arrive so).
        internal static void Post(Action action) => s_Posted.Enqueue(action);

        public static void RunFrame()
        {
            AdvanceTime();
            foreach (var poll in s_FramePollers.ToArray())
                Guard(poll);
            for (var n = s_Posted.Count; n > 0 && s_Posted.TryDequeue(out var action); n--)
                Guard(action);

            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Started && IsRunnable(b))
                    b.RunStart();

            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && IsRunnable(b))
                    Messages.Call(b, "Update");

            Coroutines.Tick(false);

            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && IsRunnable(b))
                    Messages.Call(b, "LateUpdate");

            foreach (var camera in Camera.allCameras)
                Render(camera);

            Coroutines.Tick(true);

            RunDestroys();
            Time.frameCount++;
        }

        // Nothing is drawn, but each enabled camera goes through its render callbacks as the engine's would.
        private static void Render(Camera camera)
        {
            Guard(() => Camera.onPreRender?.Invoke(camera));
            SendToCameraObject(camera, "OnPreRender");
            SendToCameraObject(camera, "OnPostRender");
            Guard(() => Camera.onPostRender?.Invoke(camera));
        }

        // Runs engine-side work, logging what it throws as the engine does, so the frame goes on.
        private static void Guard(Action action)
        {
            try {
                action();
            }
            catch (Exception e) {
                Debug.LogException(e);
            }
        }

        private static void SendToCameraObject(Camera camera, string message)
        {
            if (camera.m_Destroyed || camera.gameObject == null)
                return;
            foreach (var b in camera.gameObject.GetComponents<MonoBehaviour>())
                if (IsRunnable(b))
                    Messages.Call(b, message);
        }

        private static bool IsRunnable(MonoBehaviour b) =>
            !b.m_Destroyed && b.m_Awoken && b.enabled && b.m_GameObject != null && b.m_GameObject.activeInHierarchy;

        private static void AdvanceTime()
        {
            var now = Time.RealSeconds;
            var elapsed = s_LastFrameRealTime < 0 ? 0f : (float) (now - s_LastFrameRealTime);
            s_LastFrameRealTime = now;
            var step = FixedStep > 0f ? FixedStep : elapsed;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.smoothDeltaTime = Time.frameCount == 0 ? Time.deltaTime : Time.smoothDeltaTime * 0.8f + Time.deltaTime * 0.2f;
        }

        private static void RunDestroys()
        {
            var due = new List<Object>();
            for (var i = 0; i < s_Destroys.Count; i++)
                if (s_Destroys[i].time <= Time.time) {
                    due.Add(s_Destroys[i].target);
                    s_Destroys.RemoveAt(i--);
                }
            foreach (var target in due)
                if (!target.m_Destroyed)
                    target.DestroyNow();
        }

        // Ends the current scene: destroys every scene object (OnDisable/OnDestroy sent), drops pending callbacks,
        // destroys and coroutines, rewinds Time, clears the quit flag and the scene's engine settings and handlers,
        // and reads PlayerPrefs again from the data path as it is now.
        public static void Reset()
        {
            foreach (var go in GameObject.SceneObjects())
                if (!go.m_Destroyed && go.transform.m_Parent == null)
                    go.DestroyNow();
            foreach (var go in GameObject.SceneObjects())
                go.DestroyNow();
            Coroutines.Reset();
            s_Behaviours.Clear();
            s_Registered.Clear();
            s_Destroys.Clear();
            while (s_Posted.TryDequeue(out _)) {
            }
            PlayerPrefs.Reload();
            s_FramePollers.Clear();
            Resources.Reset();
            RenderSettings.Reset();
            Camera.onPreRender = null;
            Camera.onPostRender = null;
            Application.Reset();
            Time.Reset();
            s_LastFrameRealTime = -1;
            QuitRequested = false;
        }

        // The host's window lost or regained the user: sends OnApplicationPause(paused), then OnApplicationFocus(!paused).
        public static void SetPaused(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
            Broadcast("OnApplicationFocus", !paused);
        }

        // Sends a message to every behaviour of the scene (application pause, focus and quit).
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_Awoken && b.m_GameObject != null && b.m_GameObject.activeInHierarchy)
                    Messages.Call(b, message, args);
        }
    }
}
