using System;

namespace Zenjector.Interface
{
	/// <summary>
	/// The engine's per-frame and application callbacks as events.
	/// </summary>
	public interface IUnityEventService
	{
		event Action<bool> ApplicationFocus;
		event Action<bool> ApplicationPause;
		event Action ApplicationQuit;
		event Action LateUpdate;
		event Action PostRender;
		event Action PreRender;
		event Action Update;
		event Action DrawGizmos;
	}
}
