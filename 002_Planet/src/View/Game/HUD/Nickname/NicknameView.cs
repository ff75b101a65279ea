/*
 * Puts a pooled nickname label over an entity on screen. Initialize sets the text and color, and
 * lifts the head point along the camera's up axis when the entity is far enough away. It then
 * projects that point to viewport space and anchors the widget there with zero absolute offsets.
 * The pool hooks only toggle Enabled, and Release destroys the game object.
 */
using Planet.Tools;
using Planet.Tools.Pool;
using Planet.View.Entity;
using Planet.View.Game.Shared;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Nickname
{
	using System.Collections.Generic;
	using Tools.NGUIExtensions;

	using Zenjector.Interface;

	public class NicknameView : RuntimeInstantiatedItem, INicknameView
	{
		[Specify("Label")]
		private UILabel _label;
		[Specify]
		private UIWidget _widget;

		/// <summary>
		/// Default font size for nickname label.
		/// </summary>
		private const int DefaultFontSize = 15;

		/// <summary>
		/// The nickname banner shouldn't come inside of the view area. This is minimal distance before start offseting.
		/// </summary>
		private const float MinOffsetDistance = 0.7f;

		/// <summary>
		/// The nickname label offset(above head).
		/// </summary>
		private const float OffsetRadius = 0.3f;

		private readonly Transform _uiRootTransform;
		/// <summary>
		/// All zeros, so the widget sits exactly on the relative point set in Initialize.
		/// </summary>
		private readonly int[] _absolutePos = new int[4];

		public NicknameView([Resource("Prefabs/View/Game/HUD/EnemyNickname", ScenePath = "UIRoot/Game")] TestableGameObject obj, IUIRootInheritor uiRoot) : base(obj)
		{
			_uiRootTransform = uiRoot.Transform;

			// Reset so a reused instance does not keep an inherited scale or position.
			Obj.Transform.LocalScale = Vector3.one;
			Obj.Transform.Position = Vector3.zero;
		}

		public IEntityNickname Target { get; private set; }

		public void Initialize(IEntityNickname target, float distance, float maxDistance)
		{
			Target = target;

			_label.text = target.Name;
			_label.fontSize = DefaultFontSize;
			_label.AssumeNaturalSize();

			var entityHeadPosition = target.WorldPosition;

			// Example: distance 10 of max 20 gives offset 0.5 and a lift of 0.3 + 0.15 = 0.45
			// along camera up; at 0.7 or closer there is no lift.
			if (distance > MinOffsetDistance)
			{
				var offset = distance / maxDistance;

				var offsetVector = Camera.main.transform.up * (OffsetRadius + OffsetRadius * offset);

				entityHeadPosition += offsetVector;
			}

			var worldToViewportPoint = Camera.main.WorldToViewportPoint(entityHeadPosition);
			// Left and right share x, and bottom and top share y, so the anchor collapses to one
			// point and the label keeps its natural size.
			_widget.SetUnifiedAnchor(_uiRootTransform, _absolutePos, new[] { worldToViewportPoint.x, worldToViewportPoint.x, worldToViewportPoint.y, worldToViewportPoint.y});

			_label.color = Target.NameColor;
		}

		/// <summary>
		/// Pooled instances are only enabled or disabled, not rebuilt, so Initialize must run again
		/// after reuse.
		/// </summary>
		public void OnGetFromPool()
		{
			Enabled = true;
		}

		public void OnPutToPool()
		{
			Enabled = false;
		}

		public override IList<IReleasable> Release()
		{
			Obj.Destroy();
			return base.Release();
		}
	}
}
