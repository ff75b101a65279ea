using System;
using Planet.Enums;
using Planet.Enums.View;
using UnityEngine;

namespace Planet.View.Shared.Window
{
	/// <summary>
	/// Base window.
	/// </summary>
	public interface IWindow
	{
		/// <summary>
		/// Occurs when Open complete.
		/// </summary>
		event System.Action OpenComplete;
		/// <summary>
		/// Occurs when Close complete.
		/// </summary>
		event System.Action CloseComplete;

		/// <summary>
		/// Gets a value indicating whether this instance is lock.
		/// </summary>
		bool IsLock { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is open.
		/// </summary>
		bool IsOpen { get; }
		/// <summary>
		/// Gets the game object.
		/// </summary>
		GameObject gameObject { get; }

		/// <summary>
		/// Sets the hide callback.
		/// </summary>
		/// <param name="callback">Callback.</param>
		void SetHideCallback(Action callback);
		/// <summary>
		/// Sets the show callback.
		/// </summary>
		/// <param name="callback">Callback.</param>
		void SetShowCallback(Action callback);
	}
}
