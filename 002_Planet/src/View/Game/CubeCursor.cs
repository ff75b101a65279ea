/*
 * Shows the block cursor as a plain cube or as a cracking animation. The animation steps through
 * break_0 to break_9 atlas frames on a System.Timers timer. The timer fires off the main thread,
 * so each tick looks up the frame rect there and queues the material change onto the main thread.
 * Hide and OnDestroy stop the timer.
 */
using System.Collections.Generic;
using System.Timers;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Atlas;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;

namespace Planet.View.Game
{
	public class CubeCursor : TestableComponent, ICubeCursor
	{
		private const int MaxBreakTextureIndex = 9;
		private const int MinBreakTextureIndex = 0;
		private const int SpriteCount = 10;

		[Specify]
		private MeshRenderer _meshRenderer;

		private readonly IAtlasResources _atlasResources;
		private readonly Material _breakCursorMaterial;
		private readonly Material _cubeCursorMaterial;
		private readonly IThreadController _threadController;
		private readonly Timer _timer = new Timer();

		private int _x;

		public CubeCursor(
			[Zenjector.Module.Resource("Prefabs/Map/CubeCursor")] TestableGameObject obj,
			[Zenjector.Module.Resource("Materials/Cursor/BreakCursor")] Material breakCursorMaterial,
			[Zenjector.Module.Resource("Materials/Cursor/CubeCursor")] Material cubeCursorMaterial,			
			IAtlasResources atlasResources,
			IThreadController threadController
			) : base(obj)
		{
			_atlasResources = atlasResources;
			_threadController = threadController;
			_breakCursorMaterial = breakCursorMaterial;

			var rect = _atlasResources.GetBlockTextureRect("break_" + MinBreakTextureIndex);
			// The texture scale is set once, from frame 0; every later frame only changes the
			// offset.
			_breakCursorMaterial.mainTextureScale = rect.size;
			
			_cubeCursorMaterial = cubeCursorMaterial;
			
			_timer.Elapsed += TimerElapsed;
		}

		public void Hide()
		{
			Enabled = false;
			Stop();
			_x = 0;
		}

		public void Show(bool @break, float breakTime)
		{
			Enabled = true;
			if (@break)
			{
				Stop();
				_x = 0;
				_meshRenderer.sharedMaterial = _breakCursorMaterial;
				// Shows frame 0, and _x moves on to 1 for the first tick.
				var rect = _atlasResources.GetBlockTextureRect("break_" + _x++);
				_meshRenderer.sharedMaterial.mainTextureOffset = new Vector2(rect.xMin, rect.yMin);
				// breakTime is in seconds and is split into ten frames; for example, 1 second
				// gives a 100 ms interval. A breakTime of zero makes Start set an interval of
				// zero, which the timer rejects.
				Start(breakTime/SpriteCount);
			}
			else
				_meshRenderer.sharedMaterial = _cubeCursorMaterial;
		}

		public IList<IReleasable> Release()
		{
			Obj.Destroy();
			return null;
		}

		public override void OnDestroy()
		{
			Stop();
			base.OnDestroy();
		}

		private void TimerElapsed(object sender, ElapsedEventArgs e)
		{
			// The index is clamped to 0..9 and _x is capped at 9, so the last frame repeats until
			// the timer stops.
			Rect textureRect = _atlasResources.GetBlockTextureRect("break_" + Mathf.Clamp(_x++, MinBreakTextureIndex, MaxBreakTextureIndex));
			_x = Mathf.Min(_x, MaxBreakTextureIndex);

			_threadController.AddTaskToMainThread(() =>
			{
				_meshRenderer.sharedMaterial.mainTextureOffset = new Vector2(textureRect.xMin, textureRect.yMin);
			});
		}

		private void Start(float time)
		{
			// Converts seconds to the milliseconds the timer expects.
			_timer.Interval = time*1000;
			_timer.Start();
		}

		private void Stop()
		{
			_timer.Stop();
		}
	}
}
