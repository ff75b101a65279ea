/*
 * Uses a Java permissions plugin and the Android activity, through Unity's JNI bridge, to check
 * and request the storage write permission. IsPermissionGranted asks the plugin directly.
 * ShowStoragePermissionDialogWindow shows a non-cancelable alert in the system language; its OK
 * button sends an asynchronous request. The plugin's reply reaches AndroidPermissionCallback,
 * which raises the static PermissionGranted or PermissionDenied event. The activity and plugin
 * objects are created lazily and cached in static fields, and bridge calls run inside try blocks
 * that log exceptions instead of throwing.
 */
namespace Planet.Service.PermissionsManager
{
    using System;
    using System.Collections.Generic;

    using Planet.Tools;
    using Planet.Tools.Extensions;

    using UnityEngine;

    public class AndroidPermissionsManager
    {
        private const string StoragePermission = "android.permission.WRITE_EXTERNAL_STORAGE";

        private static AndroidJavaObject _activity;
        
        private static AndroidJavaObject _permissionService;

        /// <summary>
        /// Keyed by two-letter language code; any language not listed falls back to the English
        /// text.
        /// </summary>
        private static readonly Dictionary<string, string> StoragePermissionAlertTranslations = new Dictionary<string, string>
        {
            { "en", "Please, grant the storage permission for this app" },
            { "de", "Bitte gewähren Sie die Speicherberechtigung für diese App" },
            { "ru", "Пожалуйста, предоставьте доступ к хранилищу для этого приложения" },
            { "es", "Por favor, conceda el permiso de almacenamiento para esta aplicación" },
            { "sv", "Var god bevilja lagringsbehörigheten för den här appen" },
            { "zh", "请提供此应用对存储空间的访问权限" },
            { "ja", "このアプリの保存権限を許可してください" },
            { "ko", "이 응용 프로그램의 저장소에 대한 액세스를 제공하십시오" }
        };

        /// <summary>
        /// Raised through AndroidPermissionCallback after the dialog's OK button starts a request;
        /// the permission name is not passed on.
        /// </summary>
        public static event Action PermissionDenied;

        public static event Action PermissionGranted;

        public static bool IsStoragePermissionGranted => IsPermissionGranted(StoragePermission);

        public static bool IsPermissionGranted(string permissionName)
        {
            try
            {
                return GetPermissionsService().Call<bool>(
                    "IsPermissionGranted",
                    GetActivity(),
                    permissionName);
            }
            catch (Exception e)
            {
                SLogger.LogException(
                    new Exception($"AndroidPermissionsManager IsPermissionGranted exception: {e}"),
                    true);

                // A failed check reports the permission as granted, so callers carry on instead of
                // prompting.
                return true;
            }
        }

        public static void ShowStoragePermissionDialogWindow()
        {
            try
            {
                var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                // The first part of the converted language code is used as the lookup key.
                var localeLanguage = LanguageWrapper.GetApplicationSystemLanguage().ToCountryCode().First;

                if (!StoragePermissionAlertTranslations.TryGetValue(
                        localeLanguage,
                        out var alertText))
                {
                    alertText = StoragePermissionAlertTranslations["en"];
                }

                // Android views must be built on the UI thread, not on Unity's script thread, so
                // the dialog is posted through runOnUiThread.
                activity.Call(
                    "runOnUiThread",
                    new AndroidJavaRunnable(() =>
                    {
                        // The builder setters return the builder, hence Call<AndroidJavaObject>.
                        // The returned objects are discarded because the same builder is kept.
                        var dialogBuilder = new AndroidJavaObject("android/app/AlertDialog$Builder", activity);
                        
                        dialogBuilder.Call<AndroidJavaObject>(
                            "setMessage",
                            alertText);
                        
                        // Not cancelable, so the dialog can only be closed with OK, which always
                        // starts the request.
                        dialogBuilder.Call<AndroidJavaObject>(
                            "setCancelable",
                            false);

                        dialogBuilder.Call<AndroidJavaObject>(
                            "setPositiveButton",
                            "OK",
                            new ButtonListener());

                        var dialog = dialogBuilder.Call<AndroidJavaObject>("create");
                        
                        dialog.Call("show");
                        
                    }));
            }
            catch (Exception e)
            {
                SLogger.LogException(
                    new Exception($"AndroidPermissionsManager ShowStoragePermissionDialogWindow exception: {e}"),
                    true);
            }
        }

        private static AndroidJavaObject GetActivity()
        {
            if (_activity == null)
            {
                var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // Cached on first use, so later calls return this same activity object.
                _activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }

            return _activity;
        }

        private static AndroidJavaObject GetPermissionsService()
        {
            // Created on first use and then reused.
            return _permissionService ?? (_permissionService = new AndroidJavaObject("com.unity3d.plugin.UnityAndroidPermissions"));
        }

        private static void OnPermissionDenied()
        {
            PermissionDenied?.Invoke();
        }

        private static void OnPermissionGranted()
        {
            PermissionGranted?.Invoke();
        }

        private static void RequestPermission(
            string[] permissionNames,
            AndroidPermissionCallback callback)
        {
            try
            {
                GetPermissionsService().Call("RequestPermissionAsync", GetActivity(), permissionNames, callback);
            }
            catch (Exception e)
            {
                SLogger.LogException(
                    new Exception($"AndroidPermissionsManager RequestPermission exception: {e}"),
                    true);
            }
        }
        
        private static void RequestStoragePermission()
        {
            // Both callbacks ignore the permission name, since only one permission is requested.
            RequestPermission(new[] { StoragePermission }, new AndroidPermissionCallback(
                grantedPermission => OnPermissionGranted(),
                deniedPermission => OnPermissionDenied()));
        }

        /// <summary>
        /// AndroidJavaProxy routes Java calls by method name, so OnPermissionGranted and
        /// OnPermissionDenied must keep the names of the plugin's result interface.
        /// </summary>
        private sealed class AndroidPermissionCallback : AndroidJavaProxy
        {
            private event Action<string> OnPermissionDeniedAction;

            private event Action<string> OnPermissionGrantedAction;

            public AndroidPermissionCallback(
                Action<string> onGrantedCallback,
                Action<string> onDeniedCallback)
                : base("com.unity3d.plugin.UnityAndroidPermissions$IPermissionRequestResult")
            {
                if (onGrantedCallback != null)
                {
                    OnPermissionGrantedAction += onGrantedCallback;
                }

                if (onDeniedCallback != null)
                {
                    OnPermissionDeniedAction += onDeniedCallback;
                }
            }

            public void OnPermissionDenied(string permissionName)
            {
                OnPermissionDeniedAction?.Invoke(permissionName);
            }

            public void OnPermissionGranted(string permissionName)
            {
                OnPermissionGrantedAction?.Invoke(permissionName);
            }
        }

        private class ButtonListener : AndroidJavaProxy
        {
            public ButtonListener() : base("android.content.DialogInterface$OnClickListener")
            {
            }

            /// <summary>
            /// Named onClick in lower case to match the Java listener method the proxy dispatches
            /// to; the dialog and button arguments are ignored.
            /// </summary>
            public void onClick(AndroidJavaObject obj, Int32 value)
            {
                RequestStoragePermission();
            }
        }
    }
}
