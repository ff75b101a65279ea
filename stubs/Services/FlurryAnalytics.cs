// Stand-in for the Flurry analytics plug-in (namespace TORVONO): sends nothing; the events are written to
// the engine's log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TORVONO
{
    /// <summary>One instance a type, created on first use on an object of its own.</summary>
    public class SingletonCrossSceneAutoCreate<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    var gameObject = new GameObject(typeof(T).Name);
                    _instance = gameObject.AddComponent<T>();
                }
                return _instance;
            }
        }
    }

    public class FlurryAnalytics : SingletonCrossSceneAutoCreate<FlurryAnalytics>
    {
        public void StartSession(string iosApiKey, string androidApiKey)
        {
            Debug.Log("Analytics (not sent): session started");
        }

        public void LogEvent(string eventName)
        {
            Debug.Log("Analytics (not sent): " + eventName);
        }

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            Debug.Log("Analytics (not sent): " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
