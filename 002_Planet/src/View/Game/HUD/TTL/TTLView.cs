/*
 * Shows a chunk's time-to-live text on the HUD, coloured by rent status, with a drop-down of rent
 * actions and a badge counting expired chunks. The constructor subscribes to the drop-down's
 * events and records the badge's starting position, width and parent. Opening or closing the
 * drop-down widens or restores the dead area, forwards the state through DropDownStateChange, and
 * re-places the badge. When closed, the badge sits under the widget; when open, it sits under the
 * ChunkList item. SetDropDownListItems supplies that ChunkList parent, so it should run before the
 * list opens.
 */
namespace Planet.View.Game.HUD.TTL
{
	using System;
	using System.Collections.Generic;
	using Planet.Enums.View;
	using Service.Localization;
	using Planet.View.Shared.DropDown;
	using Planet.View.Shared.DropDown.DropDownItem;
	using Tools.NGUIExtensions;
	using UnityEngine;
	using Zenjector;
	using Zenjector.Impl;
	using Zenjector.Interface;
	using Zenjector.Module;

	internal class TTLView : WidgetView, ITTLView
	{
		[Specify("Button/Items/Background")]
		private UISprite _backgroundItems;

		[Specify("Button", CreateIfMissing = true)]
		private DropDown<RentChunkButtonType> _dropDown;

		[Specify("ExpiredChunks")]
		private UISprite _expiredChunks;

		[Specify("ExpiredChunks/ExpiredChunksLabel")]
		private UILabel _expiredChunksLabel;

		[Specify("Background")]
		private GameObject _ttlBackground;

		[Specify("Frame")]
		private UISprite _ttlFrame;

		[Specify("Label")]
		private UILabel _ttlLabel;

		/// <summary>
		/// Label colours that UpdateTTLInfo picks by rent status; UpdateHudColors can later
		/// overwrite the label colour.
		/// </summary>
		private readonly Color _availableColor = new Color32(255, 255, 255, 255);
		/// <summary>
		/// The badge's original local position and width, captured once in the constructor and used
		/// as the base when the drop-down is closed.
		/// </summary>
		private readonly float _defaultLeftPosition;

		private readonly float _defaultTopPosition;
		private readonly ITransform _defaultTransform;
		private readonly int _defaultWidth;
		private readonly ITransform _expiredTransform;
		private readonly Color _rentedByCurrentPlayerColor = new Color32(70, 200, 90, 255);
		private readonly Color _rentedByOtherPlayerColor = new Color32(150, 60, 60, 255);
		private readonly Color _spawnZoneColor = new Color32(200, 60, 60, 255);
		/// <summary>
		/// True while the drop-down is open; decides which parent the badge is attached to.
		/// </summary>
		private bool _attachToDropDown;
		/// <summary>
		/// Dead area recorded on each widget change and restored when the drop-down closes.
		/// </summary>
		private Rect _defaultDeadArea;
		private int _expiredChunksCount;
		/// <summary>
		/// Transform of the first ChunkList item from the latest SetDropDownListItems; it keeps its
		/// earlier value if a new list has no such item.
		/// </summary>
		private ITransform _parent;

		public TTLView([Resource("Prefabs/View/Game/HUD/TTL", ScenePath = "UIRoot/Game/HUD")] TestableGameObject obj,
			ILocalizationService localizationService) : base(obj, localizationService)
		{
			_dropDown.Clicked += DropDownOnClicked;
			_dropDown.DropDownStateChanged += DropDownOnDropDownStateChanged;
			DropDownTransform = _dropDown.ItemsTransform;
			
			// These reads happen before any code moves or resizes the badge, so they hold the
			// prefab's layout.
			_defaultLeftPosition = _expiredChunks.transform.localPosition.x;
			_defaultTopPosition = _expiredChunks.transform.localPosition.y;
			_defaultWidth = _expiredChunks.width;
			_expiredTransform = new UnityTransform(_expiredChunks.gameObject);
			_defaultTransform = Obj.Transform;
			SetAnchorNull = false;
		}

		public event Action<RentChunkButtonType> DropDownItemClicked;

		public event Action<bool> DropDownStateChange;

		public ITransform DropDownTransform { get; private set; }

		public override IList<IReleasable> Release()
		{
			DropDownItemClicked = null;
			DropDownStateChange = null;
			return base.Release();
		}

		public void HideDropDown()
		{
			_dropDown.Close();
		}

		public void SetDropDownListItems(List<IDropDownItem<RentChunkButtonType>> list, bool hideDropDown = false)
		{
			_dropDown.Initialize(list, UIPopupList.Position.Below);
			_backgroundItems.SetAnchor(_ttlBackground);
			// Only the first ChunkList item is used as the badge's parent while the list is open.
			for (var i = 0; i < list.Count; i++)
			{
				if (list[i].Model != RentChunkButtonType.ChunkList)
				{
					continue;
				}

				_parent = list[i].Obj.Transform;
				break;
			}

			if (hideDropDown)
			{
				_dropDown.Close();
			}
			
			TransformExtensions.ChangeLabelFont(_dropDown.Obj.Transform.Transform,LocalizationService.LabelFont);
		}

		public void SetIsMapRentableState(bool rentEnabled)
		{
			_ttlFrame.enabled = rentEnabled;
			_dropDown.Enabled = rentEnabled;
		}

		public void UpdateExpiredChunksIndicator(int expiredChunksCount)
		{
			_expiredChunksCount = expiredChunksCount;
			UpdateExpiredChunksIndicator();
		}

		public void UpdateHudColors(Color color)
		{
			// The early return skips reassigning when the frame already has this colour, and it
			// then leaves the label colour as it was.
			if (_ttlFrame.color == color)
			{
				return;
			}
			_ttlFrame.color = color;
			_ttlLabel.color = color;
		}

		public void UpdateTTLInfo(string ttl, ChunkRentStatus rentStatus = ChunkRentStatus.AvailableForRent)
		{
			_ttlLabel.text = ttl;
			switch (rentStatus)
			{
				case ChunkRentStatus.AvailableForRent:
				case ChunkRentStatus.NonRentable:
					_ttlLabel.color = _availableColor;
					break;
				case ChunkRentStatus.RentedByCurrentPlayer:
				case ChunkRentStatus.BonusChunk:
					_ttlLabel.color = _rentedByCurrentPlayerColor;
					break;
				case ChunkRentStatus.RentedByOtherPlayer:
					_ttlLabel.color = _rentedByOtherPlayerColor;
					break;
				case ChunkRentStatus.SpawnZone:
					_ttlLabel.color = _spawnZoneColor;
					break;
			}
		}

		public override void Show()
		{
			_dropDown.Close();
			base.Show();
		}

		public override void SetScale(float scale)
		{
			base.SetScale(scale);
			// Shifts the anchors by the space the scale frees. For example, at scale 0.8 with
			// height 100 and width 200, the bottom drops by 20 and left and right each move by 20.
			// The int casts truncate any fraction.
			if (scale != 1)
			{
				var anchor = Widget.GetAnchorsAdvanced();
				anchor.BottomAbsolute -= (int) (Widget.height * (1 - scale));
				anchor.LeftAbsolute -= (int) (Widget.width * (1 - scale) * 0.5f);
				anchor.RightAbsolute -= (int) (Widget.width * (1 - scale) * 0.5f);
				Widget.SetAnchorAdvanced(anchor);
			}
		}

		private void DropDownOnClicked(RentChunkButtonType buttonType)
		{
			DropDownItemClicked?.Invoke(buttonType);
			// Listeners are notified first, and then the list closes, which raises a state change.
			_dropDown.Close();
		}

		private void DropDownOnDropDownStateChanged(bool state)
		{
			_attachToDropDown = state;
			// While open, the dead area starts higher by the list background's height and grows
			// taller by the same amount. Its width is the items background scaled to screen
			// pixels.
			DeadArea = state
				? new Rect(_defaultDeadArea.x, _defaultDeadArea.y - _dropDown.GetBackgroundHeight(),
					_backgroundItems.width * _backgroundItems.transform.localScale.x.ToScreenPixels(),
					_defaultDeadArea.size.y + _dropDown.GetBackgroundHeight())
				: _defaultDeadArea;
			OnDropDownStateChanged(state);
			UpdateExpiredChunksIndicator();
		}

		protected override void WidgetOnChange()
		{
			base.WidgetOnChange();
			_defaultDeadArea = DeadArea;
		}

		private void OnDropDownStateChanged(bool state)
		{
			DropDownStateChange?.Invoke(state);
		}

		private void UpdateExpiredChunksIndicator()
		{
			// A count of zero hides the badge and skips the layout work.
			_expiredChunks.gameObject.SetActive(_expiredChunksCount > 0);
			if (_expiredChunksCount == 0)
			{
				return;
			}

			_expiredChunksLabel.text = _expiredChunksCount.ToString();
			// Adds 40 units of padding around the label text.
			var width = _expiredChunksLabel.width + 40;
			_expiredChunks.width = width;
			// The badge is deactivated while it is reparented and moved, then reactivated at the
			// end.
			_expiredTransform.Transform.gameObject.SetActive(false);
			if (!_attachToDropDown)
			{
				_expiredTransform.Parent = _defaultTransform;
				// The x offset is a quarter of the extra width. For example, width 120 against a
				// default of 80 gives +10 here and 90 − 10 = 80 in the open case.
				_expiredChunks.gameObject.transform.localPosition = new Vector3(_defaultLeftPosition + (width - _defaultWidth) / 4f, _defaultTopPosition, _expiredChunks.transform.localPosition.z);
			}
			else
			{
				_expiredTransform.Parent = _parent;
				_expiredChunks.gameObject.transform.localPosition = new Vector3(90f - (width - _defaultWidth) / 4f, 0f, _expiredChunks.transform.localPosition.z);
			}
			_expiredTransform.Transform.gameObject.SetActive(true);
		}
	}
}
