/*
 * Gives static facts about the device and screen, working them out from Unity's Screen, SystemInfo
 * and Application APIs. On Android it also queries Java classes. Several values are computed on
 * first access and cached in static fields with sentinel values, so later calls do not measure
 * again. The debug-build flag is also stored in PlayerPrefs and switches logging on or off.
 */
using Planet.Tools;
using UnityEngine;
using Planet.Tools.NGUIExtensions;

namespace Planet.Tools
{
	public static class DeviceInfo
	{
		public const string IsDebugBuildTrueValue = "C831E9B5F6C9BAB6B23C26C2DAB2A29C";

		public enum PlatformType
		{
			None,
			iOS,
			Android,
			OSX,
			Windows
		}

		public static float Diagonal
		{
			get
			{
				// Diagonal is in inches: the pixel diagonal divided by dpi. For example, 1920x1080
				// at 400 dpi gives about 2203 / 400 ≈ 5.5, which is under the 6-inch tablet
				// threshold.
				var wsqr = Screen.width * Screen.width;
				var hsqr = Screen.height * Screen.height;
				return Mathf.Sqrt(wsqr + hsqr) / Screen.dpi;
			}
		}

		public static bool FacebookDisabled => true;

		/// <summary>
		/// The flag is true in a Unity debug build, or when the "ISDB" pref holds the constant,
		/// which an earlier IsDebugBuild = true saved, so it lasts across launches.
		/// </summary>
		private static bool _isDebugBuild = Debug.isDebugBuild || PlayerPrefs.GetString("ISDB") == IsDebugBuildTrueValue;

		public static bool IsDebugBuild
		{
			get { return _isDebugBuild; }
			set
			{
				// Setting false writes an empty string, so the stored pref no longer matches on
				// the next launch. The setter also switches SLogger logging on or off to match.
				_isDebugBuild = value;
				PlayerPrefs.SetString("ISDB", value ? IsDebugBuildTrueValue : "");
				SLogger.Enabled = value;
			}
		}

		public static bool IsEditor { get; } = Application.isEditor;

		public static bool IsGooglePlay => true;

		public static bool IsMobile => Application.isMobilePlatform;

		public static bool IsPowerfulDevice
		{
			get { return SystemInfo.processorCount > 3 && SystemInfo.systemMemorySize > 1024; }
		}

		public static bool IsPowerfulDevice2Tier
		{
			get { return SystemInfo.processorCount > 6 && SystemInfo.systemMemorySize >= 4096; }
		}

		static bool IsScreen4To3
		{
			// The ratio must be within 0.1 of 4:3. For example, 2048x1536 matches, while 1920x1080
			// (about 1.78) does not.
			get { return Mathf.Abs((float)Screen.width/Screen.height - 4f/3f) < 0.1f; }
		}

		public static bool IsSmallScreen
		{
			// Anything that is neither a tablet nor a Windows or macOS player counts as a small
			// screen, including the editor when its diagonal is under 6 inches.
			get { return !IsTablet && !IsStandalone; }
		}

		public static bool IsStandalone
		{
			get { return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer; }
		}

		public static bool IsTablet
		{
			get
			{
				// The result is computed once and cached in the nullable field. The test is only
				// the screen diagonal, and it is applied on every platform.
				if (!isTablet.HasValue)
					isTablet = IsAndroidTablet();
				
				return isTablet.Value;
			}
		}

		public static bool IsWindowsEditor { get; } = Application.platform == RuntimePlatform.WindowsEditor;

		/// <summary>
		/// int.MinValue means "not measured yet". Any measured value, including 0, is cached, so
		/// the height is never measured again.
		/// </summary>
		static int _keyboardHeight = int.MinValue;

		public static int KeyboardHeight
		{
			get
			{
				if (_keyboardHeight == int.MinValue)
				{
					// The first attempt uses Unity's keyboard area, converted to NGUI pixels.
					_keyboardHeight = (int)TouchScreenKeyboard.area.height.ToNGUIPixels();

					if (_keyboardHeight == 0)
					{
						// In debug builds a fallback of half NGUIScreenResolution.Z is set first.
						// The Android query below can still replace it.
						if (UnityEngine.Debug.isDebugBuild)
						{
							_keyboardHeight = (int)(Tools.NGUIScreenResolution.Z * 0.5f);
							SLogger.LogWarning(() => "Assigned _keyboardHeight = (int)(Tools.NGUIScreenResolution.Z * .5f)");
						}

					    // Asks the Android view for its visible frame and treats screen height
					    // minus visible height as the keyboard height. For example, 1920 - 1200
					    // gives 720 before conversion. Only a positive result replaces the current
					    // value.
					    using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					    {
					        AndroidJavaObject view = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")
					            .Get<AndroidJavaObject>("mUnityPlayer")
					            .Call<AndroidJavaObject>("getView");

					        using (var windowVisibleDisplayFrame = new AndroidJavaObject("android.graphics.Rect"))
					        {
					            view.Call("getWindowVisibleDisplayFrame", windowVisibleDisplayFrame);
	
					            int res = (Screen.height - windowVisibleDisplayFrame.Call<int>("height")).ToNGUIPixels();       
					            if (res > 0)
					            {
					                _keyboardHeight = res;
					            }
					        }
					    }
					}
				}
				return _keyboardHeight;
			}
		}

		///<summary>Returns the current runtime platform.</summary>
		public static PlatformType Platform
		{
			get
			{
				// None doubles as "not resolved". Platforms that stay None, such as Linux or
				// consoles, run the switch again on every call, and unknown platforms log an error
				// each time.
				if (_platform == PlatformType.None)
					switch (Application.platform)
					{
						case RuntimePlatform.LinuxPlayer:
						case RuntimePlatform.WSAPlayerX86:
						case RuntimePlatform.WSAPlayerX64:
						case RuntimePlatform.WSAPlayerARM:
						case RuntimePlatform.PS4:
						case RuntimePlatform.XboxOne:
							break;

						// Editors report Android, so editor sessions follow the Android code
						// paths.
						case RuntimePlatform.OSXEditor:
						case RuntimePlatform.WindowsEditor:
							_platform = PlatformType.Android;
							break;
						case RuntimePlatform.OSXPlayer:
							_platform = PlatformType.OSX;
							break;
						case RuntimePlatform.WindowsPlayer:
							_platform = PlatformType.Windows;
							break;
						case RuntimePlatform.IPhonePlayer:
							_platform = PlatformType.iOS;
							break;
						case RuntimePlatform.Android:
							_platform = PlatformType.Android;
							break;
						default:
							SLogger.LogError("Unsupported platform: " + Application.platform);
							break;
					}
				return _platform;
			}
		}

		static int _apiLevel = -1;

		public static int AndroidApiLevel {
			get
			{
				// -1 means "not fetched yet". If the Java lookup throws, the level becomes
				// int.MaxValue, so a check like AndroidApiLevel >= N is true and the lookup is not
				// retried.
				if (_apiLevel < 0)
				{
					try
					{
						_apiLevel = new AndroidJavaClass( "android.os.Build$VERSION" ).GetStatic< int >( "SDK_INT" );
					}
					catch
					{
						_apiLevel = int.MaxValue;
						SLogger.Log(SLogger.LogComponents.Tools, () => "Can't retrieve AndroidApiLevel - Build$VERSION.SDK_INT");
					}
				}
				return _apiLevel;
			}
		}

		static PlatformType _platform;
		static bool? isTablet;

		///<summary>Returns whether the device is a tablet.</summary>
		static bool IsAndroidTablet()
		{
			return Diagonal >= 6f;
		}
	}
}
