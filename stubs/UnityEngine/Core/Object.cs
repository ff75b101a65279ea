// Stand-in for the Unity engine: Object, the base of every engine object. A destroyed object compares equal
// to null; Destroy takes effect at the end of the frame.
using System;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        private int m_InstanceID = Interlocked.Increment(ref s_NextInstanceId);
        private string m_Name;

        // Set once the object has been torn down; from then on it compares equal to null.
        internal bool m_Destroyed;

        // Queued for destruction at the end of the frame.
        internal bool m_DestroyQueued;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => m_Name ?? string.Empty;

        internal virtual void SetName(string value) => m_Name = value;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return CompareBaseObjects(this, other as Object);
        }

        public override int GetHashCode() => m_InstanceID;

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            var lhsNull = ReferenceEquals(lhs, null) || lhs.m_Destroyed;
            var rhsNull = ReferenceEquals(rhs, null) || rhs.m_Destroyed;
            if (lhsNull && rhsNull)
                return true;
            if (lhsNull || rhsNull)
                return false;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) => CompareBaseObjects(x, y);

        public static bool operator !=(Object x, Object y) => !CompareBaseObjects(x, y);

        public static implicit operator bool(Object exists) => !CompareBaseObjects(exists, null);

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
                return;
            EngineLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
                return;
            obj.DestroyNow();
        }

        // Tears the object down now. Overridden by GameObject and Component.
        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T) Cloner.Clone(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T) Cloner.Clone(original, parent, false);

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false);

        // The active scene objects' components of type T (and the objects themselves when T is GameObject).
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new System.Collections.Generic.List<T>();
            foreach (var go in GameObject.SceneObjects()) {
                if (go.m_Destroyed || !go.activeInHierarchy)
                    continue;
                if (go is T self)
                    result.Add(self);
                foreach (var c in go.m_Components)
                    if (c is T found && !c.m_Destroyed)
                        result.Add(found);
            }
            return result.ToArray();
        }

        // Copies the instance fields of this object into a fresh object of the same type (used by Instantiate).
        internal Object ShallowCopy() => (Object) MemberwiseClone();

        // Lets a copied object take its own copies of the data it must not share with the original.
        internal virtual void AfterCopy()
        {
        }

        internal void ResetIdentityAfterCopy()
        {
            // MemberwiseClone copies the id too; give the copy its own.
            m_InstanceID = Interlocked.Increment(ref s_NextInstanceId);
            m_Destroyed = false;
            m_DestroyQueued = false;
        }
    }
}
