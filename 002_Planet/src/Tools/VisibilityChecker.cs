/*
 * Raises Visible or Invisible when Unity reports the attached renderer entering or leaving view;
 * an event with no subscribers is not called.
 */
using System;
using UnityEngine;

namespace Planet.Tools
{
	[RequireComponent(typeof(Renderer))]
	public class VisibilityChecker : MonoBehaviour
	{
		public event Action Invisible;
		public event Action Visible;
		
		private void OnBecameInvisible()
		{
			if (Invisible != null)
			{
				Invisible();
			}
		}

		private void OnBecameVisible()
		{
			if (Visible != null)
			{
				Visible();
			}
		}
	}
}
