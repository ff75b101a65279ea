/*
 * Controls a sky camera object whose rotation copies a followed camera's rotation on every
 * LateUpdate while it is both active and enabled. The camera subscribes to LateUpdate in the
 * constructor and unsubscribes in Release. Background color, skybox use and field of view are
 * passed straight to the Unity Camera.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.Tools
{
	public class SkyCameraController : TestableComponent, ISkyCameraController
	{
		readonly IUnityEventService _eventService;
		ITransform                  _followCameraTransform;
		bool                        _isActive;
		[Specify] Camera _camera;

		public SkyCameraController([Resource("Prefabs/Environment/SkyCamera", ScenePath = "ActiveGameObject/Sky", DontCreateDuplicates = true)] TestableGameObject obj, IUnityEventService eventService) : base(obj)
		{
			_eventService             =  eventService;
			_eventService.LateUpdate += EventServiceOnUpdate;
		}

		public Color32 BackgroundColor
		{
			get { return _camera.backgroundColor; }
			set { _camera.backgroundColor = value; }
		}

		public Vector3 Position
		{
			get { return Obj.Transform.Position; }
		}

		/// <summary>
		/// Disabling first makes any callback still in flight return early. The method then
		/// unsubscribes, destroys the object and returns null.
		/// </summary>
		public IList<IReleasable> Release()
		{
			Enabled = false;
			_eventService.LateUpdate -= EventServiceOnUpdate;
			Obj.Destroy();

			return null;
		}

		public void SetActive(bool state)
		{
			_isActive = state;
		}
		
		public void SetActiveSkybox(bool state)
		{
			// With the skybox off, the camera clears to the solid BackgroundColor instead.
			_camera.clearFlags = state ? CameraClearFlags.Skybox : CameraClearFlags.SolidColor;
		}

		public void SetFieldOfView(int value)
		{
			_camera.fieldOfView = value;
		}

		public void SetFollowCamera(ITransform transform)
		{
			_followCameraTransform = transform;
		}

		private void EventServiceOnUpdate()
		{
			// SetFollowCamera must be called before SetActive(true), because the line below
			// dereferences _followCameraTransform.
			if (!_isActive || !Enabled)
				return;

			// Only the rotation is copied; the sky camera keeps its own position. LateUpdate runs
			// after all Update calls, so the followed camera's rotation for this frame is already
			// set.
			Obj.Transform.Rotation = _followCameraTransform.Rotation;
		}
	}
}
