/*
 * Turns a stream of timed entity moves into a smooth pose for each frame. AddMove fills a
 * fixed-size circular queue. TryGetNextPosition uses the current server time to pop moves whose
 * target has already ended, then interpolates between the previous target and the current one.
 * Initialize must run once before either method, because it creates the queue and sets the
 * starting pose.
 */
using System;
using Planet.Model.Common;
using Planet.Model.Network.Multiplayer;
using Planet.Service.Tools;
using Planet.Tools;
using UnityEngine;

namespace Planet.View.Entity.Interpolation
{
	public class EntityMovementInterpolator : IEntityMovementInterpolator
	{
		private const int EntityMoveTTL = 2000;          //ms
		private const int DefaultMovesBufferSize = 20;   

		private CircularQueue<EntityMove> _moves;
		protected readonly IToolsService ToolsService;

		private EntityMove _endPoint;
		private EntityMove _startPoint;
		private bool _isInitialized;
		private EntityMove _prevMove;

		private float _speedModifier = 1f;

		public EntityMovementInterpolator(IToolsService toolsService)
		{
			ToolsService = toolsService;
		}

		protected virtual int MovesBufferSize
		{
			get
			{
				return CalculateMovesBufferSize(ToolsService.SetupProtocolSettings.EntityMovesIntervalMilliseconds);
			}
		}

		protected int CalculateMovesBufferSize(int movesIntervalMs)
		{
			// An interval of zero falls back to 20 slots, which avoids dividing by zero. Otherwise
			// the queue holds two seconds of moves; for example, 100 ms gives 2000 / 100 = 20.
			return movesIntervalMs == 0 ? DefaultMovesBufferSize : (EntityMoveTTL / movesIntervalMs);
		}

		public bool AddMove(EntityMove move)
		{
			// A move is dropped only when it equals the last accepted move; the rest of the queue
			// is not checked.
			if (_prevMove.EqualsTo(move)) 
				return false;
			
			_prevMove = move;
			_moves.Enqueue(move);
			return true;
		}

		public bool TryGetNextPosition(ref MapPosition nextMapPosition)
		{
			if (!_isInitialized)
				throw new InvalidOperationException("EntityMovementInterpolator is not initialized.");

			var serverTime = ToolsService.TimeController.ServerTimeMilliseconds;
			var movementInterval = ToolsService.SetupProtocolSettings.EntityMovesIntervalMilliseconds;

			// Pops moves until the target ends after now. Each popped move becomes the target, and
			// the old target becomes the start point.
			while (!_moves.IsEmpty && _endPoint.EndMs < serverTime)
			{
				_startPoint = _endPoint;
				_endPoint = _moves.Dequeue();

				// The modifier passed to UpdateTiming grows 1% when the queue has just emptied and
				// shrinks 1% when more than one move still waits.
				if(_moves.Count == 0)
				{
					_speedModifier *= 1.01f;
				}
				if (_moves.Count > 1)
				{
					_speedModifier *= 0.99f;
				}

				_endPoint.UpdateTiming(serverTime, movementInterval, _speedModifier);
			}

			// With exactly one move queued, each call pushes the modifier 1% back toward 1.
			if (_moves.Count == 1)
			{
				_speedModifier *= _speedModifier > 1 ? 0.99f : 1.01f;
			}

			if (_endPoint.StartMs <= serverTime && _endPoint.EndMs >= serverTime && !_endPoint.IsInstant)
			{
				// The fraction of the target's window already elapsed. For example, start 1000,
				// end 1200 and now 1050 give 0.25.
				var progress = (float)(serverTime - _endPoint.StartMs) / (_endPoint.EndMs - _endPoint.StartMs);
				var position = Vector3.Lerp(_startPoint.MapPosition.WorldPosition, _endPoint.MapPosition.WorldPosition,
					progress);
				var rotation = Quaternion.Slerp(Quaternion.Euler(_startPoint.MapPosition.Rotation),
					Quaternion.Euler(_endPoint.MapPosition.Rotation), progress);

				nextMapPosition = new MapPosition(position, rotation.eulerAngles);
				return true;
			}
			
			// Outside the window, or for an instant move, the pose snaps to the target. It does
			// not snap if the target has not started yet, or if the caller's position already
			// matches it apart from pitch.
			if (_endPoint.StartMs > serverTime || nextMapPosition.EqualsIgnoringPitch(_endPoint.MapPosition)) 
				return false;
			
			nextMapPosition = _endPoint.MapPosition;
			return true;
		}

		public void Initialize(Vector3 worldPosition, Vector3 rotation)
		{
			if(_isInitialized)
				throw new InvalidOperationException("Already initialized");
			
			_isInitialized = true;
			// Start and end both hold the initial pose, so the first popped move interpolates away
			// from it.
			_startPoint = new EntityMove(worldPosition, rotation);
			_endPoint = _startPoint;
			_moves = new CircularQueue<EntityMove>(MovesBufferSize);
			
		}
	}
}
