/*
 * Third-person camera that orbits the player's head at one of three zoom distances and is pulled
 * in when blocks stand between head and camera. Look runs every update: it measures the free
 * distance with four corner raycasts, switches to a close head view when too little room remains,
 * turns head and body toward the look direction and places the camera. SetPlayerBody must be
 * called before Init or Look, since both use the body and head transforms.
 */
using System.Collections.Generic;
using DG.Tweening;
using Planet.Controller;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Entity;
using Planet.Service.Map;
using Planet.Service.Tools;
using Planet.Tools;
using UnityEngine;
using Zenjector.Interface;


namespace Planet.View.Entity
{
	public class TPCameraView : PlayerCameraView
	{
		private const float DefaultHeight = .8f;
		private const float HeadHeight = .2f;
		private const string DefaultLayer = "Entity";
		private const float HeadRadius = 0.25f;
		private const float HeadRotationClamp = 60f;
		private const string HidenLayer = "Clouds";
		private const float MinRadius = 0.86f;
		
		/// <summary>
		/// Four corners of the camera's near clip plane, rebuilt on every look and matched corner
		/// by corner with _playerQuad.
		/// </summary>
		private readonly Vector3[] _cameraNearPlaneQuad = new Vector3[4];
		/// <summary>
		/// One entry per zoom level, indexed by _currentZoom in step with _radius.
		/// </summary>
		private readonly List<float> _highlights = new List<float>() {0.01f, 0.005f, 0.003f};
		/// <summary>
		/// Block ids in this set are skipped by the collision raycast, so they never pull the
		/// camera in.
		/// </summary>
		private readonly HashSet<byte> _ignoreBlocks = new HashSet<byte>()
		                                               {
			                                               8,
			                                               9,
			                                               10,
			                                               11
		                                               };
		private readonly IPlayer _player;
		private readonly Vector3[] _playerQuad = new Vector3[4];
		/// <summary>
		/// Camera distance for each zoom level; SetThirdCameraDistance takes 1 to 3, so 2 selects 5
		/// units.
		/// </summary>
		private readonly List<float> _radius = new List<float>() {2.5f, 5f, 10f};
		private readonly IRayBoxCollisionService _raycast;

		private ITransform _body;
		private Tweener _bodyTweenRotation;
		private int _currentZoom;
		private GameType _gameType;
		private bool _isBowShooting;
		private IPlayerBody _playerBody;
		
		public override float HighlightSize => _highlights[_currentZoom];
		/// <summary>
		/// Reach grows with the zoom distance, for example 5 plus the protocol interaction distance
		/// at zoom 2.
		/// </summary>
		public override float InteractionLength => _radius[_currentZoom] + ToolsService.SetupProtocolSettings.InteractionDistance;
		public override bool IsCameraAnimated { get; set; }
		public override bool IsCameraTwitched { get; set; }

		public TPCameraView(IPlayer player, IRayBoxCollisionService raycast, IThreadController threadController, IToolsService toolsService) : base(player, threadController, toolsService)
		{
			ViewMode = PlayerViewMode.ThirdPersonMode;
			_player = player;
			_raycast = raycast;
		}

		/// <summary>
		/// Creative game types always allow interaction. Otherwise the target must lie within 80
		/// degrees of the body's facing, with the angle measured only in the horizontal plane.
		/// </summary>
		public override bool CanInteract(Vector3 position)
		{
			if (_gameType == GameType.Creative || _gameType == GameType.SingleplayerCreative)
				return true;
			
			var direction = position - Player.BoundingBox.center;

			return Vector2.Angle(new Vector2(_body.Forward.x, _body.Forward.z), new Vector2(direction.x, direction.z)) <= 80f;
		}

		/// <summary>
		/// The position is treated as a screen point, so the ray starts at the camera rather than
		/// at the player's head.
		/// </summary>
		public override Ray GetRayFromHead(Vector3 position)
		{
			return Camera.ScreenPointToRay(position);
		}

		public override void Init(Camera camera, ITransform cameraObj, TweenPosition tweenCamera, TweenRotation tweenRotationCamera, GameType gameType)
		{
			base.Init(camera, cameraObj, tweenCamera, tweenRotationCamera, gameType);

			_gameType = gameType;
			_body.LocalRotation = Quaternion.AngleAxis(Player.Rotation.y, Vector3.up);
		}

		public override void Look(Vector3 rotation)
		{
			if (Player.IsEating)
				return;

			var cameraDistance = _radius[_currentZoom];
			var direction = GetCameraDirection(rotation, cameraDistance);

			// Subtracting the near clip distance keeps the near plane out of walls. The result is
			// clamped to the zoom radius: with radius 2.5, a hit at 1.0 and a near plane of 0.3 it
			// gives 0.7.
			cameraDistance = Mathf.Clamp(direction.magnitude - NearClipPlane, 0f, cameraDistance);

			float headHeight;
			// Below MinRadius (0.86), the 0.7 from that example drops to 0 and the camera sits
			// just above the head. The helmet and pumpkin head are moved to HidenLayer, then back
			// to DefaultLayer once there is room again.
			if (cameraDistance < MinRadius)
			{
				cameraDistance = 0;
				headHeight = HeadHeight;
				_playerBody.Helmet.Obj.layer = LayerMask.NameToLayer(HidenLayer);
				_playerBody.PumpkinHead.Obj.layer = LayerMask.NameToLayer(HidenLayer);
			}
			else
			{
				headHeight = DefaultHeight;
				_playerBody.Helmet.Obj.layer = LayerMask.NameToLayer(DefaultLayer);
				_playerBody.PumpkinHead.Obj.layer = LayerMask.NameToLayer(DefaultLayer);
			}

			if (_player.IsElytraActivated)
			{
				_playerBody.Head.localRotation = Quaternion.identity;
				PlayerBodySmoothRotation();
			}
			else
			{
				// The body only turns when the head would pass 60 degrees from it. With the body
				// at 0 and a look yaw of 75, the body turns to 15, so the head stays exactly 60
				// degrees off.
				var targetRotationY = Mathf.DeltaAngle(_body.LocalRotation.eulerAngles.y, rotation.y);
				
				if (_player.RangeWeaponIsCharging || _player.TryingToShootWithCrossbow)
					_body.LocalRotation = Quaternion.AngleAxis(rotation.y, Vector3.up);
				else if (Mathf.Abs(targetRotationY) >= HeadRotationClamp)
					_body.LocalRotation = Quaternion.AngleAxis(rotation.y - HeadRotationClamp * Mathf.Sign(targetRotationY), Vector3.up);

				// DeltaAngle maps pitches such as 350 to -10 before clamping, so looking up or
				// down stays within ±60 degrees.
				var value = Mathf.Clamp(Mathf.DeltaAngle(0, rotation.x), -HeadRotationClamp, HeadRotationClamp);
				
				_playerBody.Head.rotation = Quaternion.Euler(value, rotation.y, 0f);
			}

			CameraObj.LocalRotation = Quaternion.Euler(rotation);
			// The final position replaces the temporary one GetCameraDirection set, using the
			// collision-shortened distance along the same direction.
			CameraObj.Position = _playerBody.Head.position + (Vector3.up * headHeight + direction.normalized * cameraDistance);
		}

		public override IList<IReleasable> Release()
		{
			if (_bodyTweenRotation != null)
				DOTween.Kill(_bodyTweenRotation);

			return base.Release();
		}

		public override void Reset()
		{
			if (!IsInit)
				return;

			Look(Player.Rotation);
			ResetCamera();
		}
		
		public override void SetPlayerBody(IPlayerBody playerBody)
		{
			_playerBody = playerBody;
			_body = _playerBody.Obj.Transform;
		}

		/// <summary>
		/// The value is 1-based and becomes the index into _radius and _highlights; values outside
		/// 1 to 3 make those lookups throw. The camera is repositioned right away if it exists.
		/// </summary>
		public override void SetThirdCameraDistance(int value)
		{
			_currentZoom = value - 1;
			
			if (CameraObj != null)
				Look(CameraObj.LocalRotation.eulerAngles);
		}

		/// <summary>
		/// The corners are filled in the order bottom-left, top-left, top-right, bottom-right.
		/// Because both quads share this order, corner i of one lines up with corner i of the
		/// other.
		/// </summary>
		public void SetupQuad(Vector3[] vertPosArr, Vector3 position, Quaternion rotation, Vector2 extends)
		{
			vertPosArr[0] = rotation * new Vector3(-extends.x, -extends.y);
			vertPosArr[1] = rotation * new Vector3(-extends.x, extends.y);
			vertPosArr[2] = rotation * new Vector3(extends.x, extends.y);
			vertPosArr[3] = rotation * new Vector3(extends.x, -extends.y);

			for (var i = 0; i < vertPosArr.Length; i++)
			{
				vertPosArr[i] += position;
			}
		}

		public override void Update()
		{
			if (!IsInit)
				return;

			Look(Player.Rotation);
		}

		/// <summary>
		/// Casts four rays from a small quad around the head to the matching corners of the near
		/// plane at full distance. The nearest hit, measured along the view direction, limits the
		/// distance. The camera transform is moved here only so that its position and forward
		/// vector can define the near plane.
		/// </summary>
		private Vector3 GetCameraDirection(Vector3 rotation, float cameraDistance)
		{
			var quaternion = Quaternion.Euler(rotation);
			var playerPosition = _playerBody.Head.position + Vector3.up * DefaultHeight;

			SetupQuad(_playerQuad, playerPosition, quaternion, Vector2.one * HeadRadius);

			var direction = quaternion * Vector3.back;
			var cameraRotation = direction * cameraDistance;
			var position = playerPosition + cameraRotation;

			CameraObj.LocalRotation = quaternion;
			CameraObj.Position = position;

			var nearClipPosition = CameraObj.Position + CameraObj.Forward * NearClipPlane;

			SetupQuad(_cameraNearPlaneQuad, nearClipPosition, quaternion, GetNearClipPlaneExtensions());

			var resultMagnitude = cameraDistance;

			for (var i = 0; i < 4; ++i)
			{
				var vec = _cameraNearPlaneQuad[i] - _playerQuad[i];
				var ray = new Ray(_playerQuad[i], vec);
				var intersection = _raycast.Intersection(ray, vec.magnitude, ignoredBlocks: _ignoreBlocks);
				
				if (!intersection.Second.HasValue) continue;
				
				// Projecting the hit onto the view direction gives depth behind the head rather
				// than the slanted ray length.
				var magnitude  = Vector3.Dot(direction, intersection.Second.Value - ray.origin);

				if (magnitude < resultMagnitude)
					resultMagnitude = magnitude;
			}

			resultMagnitude = Mathf.Clamp(resultMagnitude, 0, cameraDistance);

			return cameraRotation.normalized * resultMagnitude;
		}

		private Vector2 GetNearClipPlaneExtensions()
		{
			// tan(fov / 2) * NearClipPlane
			var h = Mathf.Tan(Camera.fieldOfView * 0.5f * Mathf.Deg2Rad) * NearClipPlane;

			// At a 60-degree field of view and a near plane of 0.3, h is about 0.173; at a 16:9
			// aspect the half-width is about 0.308.
			return new Vector2(h * Camera.aspect, h);
		}

		/// <summary>
		/// While the elytra is active, the body banks toward the camera yaw. Roll is limited to ±45
		/// degrees and differences under 1 degree are ignored. A 0.5 s tween turns it, then a 0.3 s
		/// tween levels the roll. A tween already running is retargeted instead of restarted.
		/// </summary>
		private void PlayerBodySmoothRotation()
		{
			var targetRotationY = Mathf.DeltaAngle(CameraObj.LocalRotation.eulerAngles.y, _body.LocalRotation.eulerAngles.y);
			if (Mathf.Abs(targetRotationY) < 1f)
				return;
			
			var clampTargetRotationY = Mathf.Clamp(targetRotationY, -45f, 45f);

			var targetRotation = Quaternion.Euler(new Vector3(0f, CameraObj.LocalRotation.eulerAngles.y, clampTargetRotationY));
			targetRotation = Quaternion.RotateTowards(_body.LocalRotation, targetRotation, 180f);

			if (_bodyTweenRotation == null)
			{
				_bodyTweenRotation = _body.Transform.DOLocalRotateQuaternion(targetRotation, 0.5f)
				                          .SetEase(Ease.Linear)
				                          .OnComplete(() =>
				                           {
					                           targetRotation = Quaternion.Euler(new Vector3(_body.LocalRotation.eulerAngles.x, _body.LocalRotation.eulerAngles.y, 0f));
					                           _bodyTweenRotation = _body.Transform.DOLocalRotateQuaternion(targetRotation, 0.3f)
					                                                     .SetEase(Ease.Linear)
					                                                     .OnComplete(() =>
					                                                      {
						                                                      // Clearing the field lets the next call start a new
						                                                      // tween sequence.
						                                                      _bodyTweenRotation = null;
					                                                      });
				                           });
			}
			else
			{
				_bodyTweenRotation.ChangeEndValue(targetRotation, true);
			}
		}
	}
}
