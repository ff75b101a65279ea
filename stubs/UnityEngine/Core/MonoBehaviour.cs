// Stand-in for the Unity engine: MonoBehaviour, a script component. Awake and OnEnable run when it is added to an
// active object, Start before its first Update; the frame loop (EngineLoop) drives Update, LateUpdate and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (m_GameObject == null || !m_GameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopAllCoroutines() => Coroutines.StopAll(this);

        internal bool InScene => m_GameObject != null && !m_GameObject.m_IsAsset;

        internal override void OnAdded()
        {
            if (!InScene)
                return;
            EngineLoop.Register(this);
            if (m_GameObject.activeInHierarchy)
                OnBecameActive();
        }

        internal override void OnBecameActive()
        {
            if (!InScene || m_Destroyed)
                return;
            if (!m_Awoken) {
                m_Awoken = true;
                Messages.Call(this, "Awake");
            }
            if (enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy)
                Messages.Call(this, "OnEnable");
        }

        internal override void OnBecameInactive()
        {
            if (!InScene || !m_Awoken)
                return;
            Coroutines.StopAll(this);
            if (enabled)
                Messages.Call(this, "OnDisable");
        }

        internal override void OnEnabledChanged(bool value)
        {
            if (!InScene || !m_GameObject.activeInHierarchy)
                return;
            if (!m_Awoken) {
                OnBecameActive();
                return;
            }
            Messages.Call(this, value ? "OnEnable" : "OnDisable");
        }

        internal override void TearDown()
        {
            if (InScene && m_Awoken)
                Messages.Call(this, "OnDestroy");
            Coroutines.StopAll(this);
            EngineLoop.Unregister(this);
            base.TearDown();
        }

        // Runs Start once, before the first Update; a Start returning IEnumerator runs as a coroutine.
        internal void RunStart()
        {
            m_Started = true;
            var result = Messages.Call(this, "Start");
            if (result is IEnumerator routine && !m_Destroyed && m_GameObject.activeInHierarchy)
                Coroutines.Start(this, routine);
        }
    }
}
