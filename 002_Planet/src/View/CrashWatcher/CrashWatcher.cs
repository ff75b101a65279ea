/*
 * A MonoBehaviour that logs a warning and raises CrachedLastTime when ApplicationCrashedLastTime
 * is called.
 */
using System;
using Planet.Tools;
using UnityEngine;

namespace Planet.View.CrashWatcher {
    public class CrashWatcher : MonoBehaviour {
        public event Action CrachedLastTime;

        public void ApplicationCrashedLastTime(string param) {
            SLogger.LogWarning(() => "Unity - CrashWatcher - ApplicationCrashedLastTime");
            // Copying to a local keeps an unsubscribe from nulling the delegate between the check
            // and the call.
            var handler = CrachedLastTime;
            if (handler != null) {
                handler();
            }
        }
    }
}
