using Planet.Model.Options;
using Planet.Service.ModalWindowsService;
using Planet.Tools;
using UnityEngine;
using Zenjector.Interface;

/// <summary>
/// Counts frames on every engine update while recording. Each AverageFPSInterval seconds (the
/// option) the average of that span is written to the report log; Show opens a message with the
/// average over the whole recording.
/// </summary>
public class AverageFPS : IAverageFPS
{
	private readonly IUnityEventService _unityEventService;
	private readonly IOptions _options;
	private readonly IWindowsService _windowsService;

	private bool _recording;
	private int _frames;
	private float _seconds;
	private int _intervalFrames;
	private float _intervalSeconds;

	public AverageFPS(IUnityEventService unityEventService, IOptions options, IWindowsService windowsService)
	{
		_unityEventService = unityEventService;
		_options = options;
		_windowsService = windowsService;
	}

	/// <summary>
	/// Frames per second over everything recorded since the last Reset; 0 before any time has
	/// passed.
	/// </summary>
	public float GetAverageFPS()
	{
		return _seconds > 0f ? _frames / _seconds : 0f;
	}

	public void Reset()
	{
		_frames = 0;
		_seconds = 0f;
		_intervalFrames = 0;
		_intervalSeconds = 0f;
	}

	public void Show()
	{
		_windowsService.MessageWindowController.ShowServerMessage(string.Format("Average FPS: {0:0.0}", GetAverageFPS()));
	}

	/// <summary>
	/// Recording goes on from the counts already gathered; Reset starts them again.
	/// </summary>
	public void StartRecord()
	{
		if (_recording)
			return;

		_recording = true;
		_unityEventService.Update += UnityEventServiceOnUpdate;
	}

	public void StopRecord()
	{
		if (!_recording)
			return;

		_recording = false;
		_unityEventService.Update -= UnityEventServiceOnUpdate;
	}

	private void UnityEventServiceOnUpdate()
	{
		var delta = Time.unscaledDeltaTime;
		_frames++;
		_seconds += delta;
		_intervalFrames++;
		_intervalSeconds += delta;

		var interval = _options.AverageFPSInterval;
		if (interval > 0 && _intervalSeconds >= interval)
		{
			SLogger.LogToReport(SLogger.LogComponents.Tools, string.Format("Average FPS over {0} s: {1:0.0}", interval, _intervalFrames / _intervalSeconds));
			_intervalFrames = 0;
			_intervalSeconds = 0f;
		}
	}
}
