/*
 * Relays Unity's per-frame, rendering, gizmo and application messages from a MonoBehaviour to
 * plain C# events. The service creates its own bridge when it is constructed and registers itself
 * with it. The bridge forwards each Unity message to the matching On method, which raises the
 * event only when it has subscribers.
 */
using System;
using UnityEngine;
using Zenjector.Interface;

namespace Zenjector.Impl
{
	public class UnityEventBridge : MonoBehaviour
	{
		private UnityEventService _wrapping;

		public void LateUpdate()
		{
			_wrapping.OnLateUpdate();
		}

		public void OnApplicationFocus(bool focusStatus)
		{
			_wrapping.OnApplicationFocus(focusStatus);
		}

		public void OnApplicationPause(bool pauseStatus)
		{
			_wrapping.OnApplicationPause(pauseStatus);
		}

		public void OnApplicationQuit()
		{
			_wrapping.OnApplicationQuit();
		}

		/// <summary>
		/// Unity sends OnPreRender and OnPostRender only to scripts on a camera's GameObject.
		/// </summary>
		public void OnPostRender()
		{
			_wrapping.OnPostRender();
		}

		public void OnPreRender()
		{
			_wrapping.OnPreRender();
		}

		public void SetWrapping(IUnityEventService wrapping)
		{
			// The cast throws for any other IUnityEventService implementation, and until this runs
			// every forwarded message would hit a null reference.
			_wrapping = (UnityEventService) wrapping;
		}

		public void Update()
		{
			_wrapping.OnUpdate();
		}

		private void OnDrawGizmos()
		{
			_wrapping.OnDrawGizmos();
		}
	}

	public class UnityEventService : IUnityEventService
	{
		public event Action<bool> ApplicationFocus;
		public event Action<bool> ApplicationPause;
		public event Action ApplicationQuit;
		public event Action LateUpdate;
		public event Action PostRender;
		public event Action PreRender;
		public event Action Update;
		public event Action DrawGizmos;

		public UnityEventService()
		{
			// Requires an active GameObject named Scripts in the scene, and each construction adds
			// another bridge to it.
			var scripts = UnityEngine.GameObject.Find("Scripts");
		  	var bridge = scripts.AddComponent<UnityEventBridge>();
			bridge.SetWrapping(this);
		}

		public void OnApplicationFocus(bool focusStatus)
		{
			if (ApplicationFocus != null)
				ApplicationFocus(focusStatus);
		}

		public void OnApplicationPause(bool pauseStatus)
		{
			if (ApplicationPause != null)
				ApplicationPause(pauseStatus);
		}

		public void OnApplicationQuit()
		{
			if (ApplicationQuit != null)
				ApplicationQuit();
		}

		public void OnLateUpdate()
		{
			if (LateUpdate != null)
				LateUpdate();
		}

		public void OnPostRender()
		{
			if (PostRender != null)
				PostRender();
		}

		public void OnPreRender()
		{
			if (PreRender != null)
				PreRender();
		}

		public void OnUpdate()
		{
			if (Update != null)
				Update();
		}
		

		public void OnDrawGizmos()
		{
			if (DrawGizmos != null)
				DrawGizmos();
		}
	}
}
