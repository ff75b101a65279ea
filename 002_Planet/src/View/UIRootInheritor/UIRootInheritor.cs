/*
 * UIRoot exposing its transform and the first Camera and UICamera in its children, each looked up
 * on first use and then cached.
 */
using UnityEngine;

namespace Planet.View.UIRootInheritor
{
	public class UIRootInheritor : UIRoot, IUIRootInheritor
	{
		private Camera _camera;

		private UICamera _uiCamera;

		public Transform Transform { get { return transform; } }

		public Camera Camera { get { return _camera ?? (_camera = GetComponentInChildren<Camera>()); } }

		public UICamera UICamera { get { return _uiCamera ?? (_uiCamera = GetComponentInChildren<UICamera>()); } }
	}
}
