/*
 * Shows the trader NPC. It turns the body toward a watched transform when that transform is close
 * enough, and returns to its spawn heading otherwise. Initialize sets the shop id, skin, IK and
 * visibility subscriptions, and Release removes those subscriptions. The Update handler rotates
 * the body, and the IK callback fades the head look-at weight in and out.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using pMapEntity = protocol.pMapEntity;

namespace Planet.View.Entity
{
	public class TraderEntityView : MapEntityView, ITraderEntityView
	{
		[Specify("Model")]
		private AnimationEventHandler _animationEventHandler;

		[Specify("Model")]
		private Animator _animator;

		[Specify("Model/Trader")]
		private SkinnedMeshRenderer _modelRenderer;

		[Specify("BlobShadowProjector")]
		private GameObject _shadowProjector;

		[Specify("Model/Trader")]
		private VisibilityChecker _visibilityChecker;

		private readonly IAtlasResources _atlasResources;
		private readonly ITraderEntity _trader;

		/// <summary>
		/// Look-at weight, kept between 0 and 1 and changed by VelocityThreshold on each IK
		/// callback.
		/// </summary>
		private float _animationWeight;
		/// <summary>
		/// Yaw at spawn; the trader turns back to it when nothing is in range.
		/// </summary>
		private float _initRotation;
		private ITransform _lookObj;
		private float _nextRotation;

		protected override GameObject BlobShadowProjector
		{
			get { return _shadowProjector; }
		}

		/// <summary>
		/// Compares squared distances, so MaxSquareDistanceToLookObject must already be squared.
		/// </summary>
		private bool NeedLookToTarget
		{
			get { return _lookObj != null && _lookObj.Position.SquareDistanceTo(Obj.Transform.Position) < _trader.MaxSquareDistanceToLookObject; }
		}

		public TraderEntityView(
			[Zenjector.Module.Resource("Prefabs/Entity/Trader", ScenePath = "Entities/NPC")] TestableGameObject obj,
			ITraderEntity trader,
			IUnityEventService unityEventService,
			IAtlasResources atlasResources,
			IEntityMovementInterpolator movementInterpolator
			)
			: base(obj, trader, unityEventService, movementInterpolator)
		{
			_trader = trader;
			_atlasResources = atlasResources;
		}

		
		public bool IsOverlay { get { return false; } }

		public string Name { get { return LangResources.Store.Trader; } }

		public Color NameColor { get { return Color.cyan; } }

		/// <summary>
		/// The trader's position raised by its height; for example, height 2 puts the point 2 units
		/// above the position.
		/// </summary>
		public Vector3 WorldPosition { get { return _trader.Position + new Vector3(0, _trader.Height, 0); } }


		public override void Initialize(pMapEntity mapEntity)
		{
			// The shop id is copied before base initialization runs.
			_trader.ShopId = mapEntity.shop_id;
			base.Initialize(mapEntity);
			
			_initRotation = MapEntity.Rotation.y;

			_animationEventHandler.AnimatorIK += AnimationEventHandlerOnAnimatorIk;
			// Out-of-range colour values are clamped to a valid skin index.
			var index = MathU.Clamp(mapEntity.color, 0, _trader.MaxSkinIndex);			
			_modelRenderer.material.mainTexture = _atlasResources.GetMobSkinTexture(_trader.TextureName, index);

			_visibilityChecker.Visible += VisibilityCheckerOnVisible;
			_visibilityChecker.Invisible += VisibilityCheckerOnInvisible;

			Enabled = true;
		}

		public override void SetColor(Color color)
		{
			_modelRenderer.material.color = color;
		}

		public override IList<IReleasable> Release()
		{
			// Unhooks the same handlers Initialize attached; Release must follow Initialize.
			_animationEventHandler.AnimatorIK -= AnimationEventHandlerOnAnimatorIk;
			_visibilityChecker.Visible -= VisibilityCheckerOnVisible;
			_visibilityChecker.Invisible -= VisibilityCheckerOnInvisible;

			return base.Release();
		}

		public void SetLookObjectTransform(ITransform transform)
		{
			_lookObj = transform;
		}

		/// <summary>
		/// Fades the look-at weight in or out on each IK pass instead of jumping between on and
		/// off.
		/// </summary>
		private void AnimationEventHandlerOnAnimatorIk()
		{
			if (!_animator.isActiveAndEnabled)
				return;

			if (NeedLookToTarget)
			{
				_animationWeight = MathU.Min(_animationWeight + VelocityThreshold, 1);
				// Sets the body to half weight, the head to full and the eyes to zero, with
				// clamping at 1.
				_animator.SetLookAtWeight(_animationWeight, .5f, 1, 0, 1);
				_animator.SetLookAtPosition(_lookObj.Position);
			}
			else
			{
				_animationWeight = MathU.Max(_animationWeight - VelocityThreshold, 0);
				_animator.SetLookAtWeight(_animationWeight);
			}
		}

		protected override void UnityEventServiceOnUpdate()
		{
			if (!Enabled)
				return;

			// The target yaw faces the watched transform when it is in range; otherwise it is the
			// spawn yaw.
			_nextRotation = NeedLookToTarget
				? Quaternion.LookRotation(_lookObj.Position - Obj.Transform.Position).eulerAngles.y
				: _initRotation;

			// Differences under one degree stop the turn.
			if (System.Math.Abs(_trader.Rotation.y - _nextRotation) < 1.0f)
				return;

			// Using Time.deltaTime as the lerp factor closes part of the gap each frame, so the
			// turn slows as it nears the target. The result is written back to the model.
			Obj.Transform.Rotation = Quaternion.Lerp(Obj.Transform.Rotation, Quaternion.AngleAxis(_nextRotation, Vector3.up), Time.deltaTime);
			_trader.Rotation = Obj.Transform.Rotation.eulerAngles;
		}
	}
}
