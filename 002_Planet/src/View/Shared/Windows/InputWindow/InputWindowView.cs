/*
 * Extends the dialog window with a text input and keeps the window above the on-screen keyboard.
 * While the window is shown, an update callback polls the keyboard's visibility and moves the
 * window whenever it changes. Typed characters are checked against an optional list of allowed
 * symbols and, for bitmap fonts, against the glyphs the font has. SetParameters resets the input
 * for each use, and Close undoes the per-use state: the input type, the symbol list, the update
 * subscription and the keyboard.
 */
using System;
using System.Linq;
using Planet.Ads;
using Planet.Controller;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.Tools.Extensions;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Constants = Planet.Enums.Constants;

namespace Planet.View.Shared.Windows.InputWindow
{
	public class InputWindowView : DialogWindowView, IInputWindowView
	{
		[Specify("TextInput")] private UIInputAdvanced _input;
		
		public InputWindowView(
			[Resource("Prefabs/View/Shared/Windows/InputWindow", ScenePath = "UIRoot/ModalWindowsPanel")]
			TestableGameObject obj,
			IDelayedStartLauncher delayedStartLauncher,
			IUIRootInheritor inheritor,
			[Resource("Fonts/TTF/Arial")] Font unityFont,
			[Resource("Fonts/MolotFont")] UIFont nguiFont,
			IUnityEventService eventService,
            ILocalizationService localizationService
        )
			: base(obj, inheritor, localizationService)
		{

			DelayedStartLauncher = delayedStartLauncher;
			_unityFont = unityFont;
			_nguiFont = nguiFont;
			_eventService = eventService;
			
			// Offsets the blocking collider's top and bottom anchors by 200 each.
			BlockingCollider.topAnchor.absolute = 200;
			BlockingCollider.bottomAnchor.absolute = -200;

			Input.onValidate += OnInputValidate;
		}
		
		public UIInputAdvanced Input
		{
			get { return _input; }
		}

		public string InputText
		{
			get { return Input.value; }
		}


		#region Implementation of IInputWindowView

		/// <summary>
		/// Clears the text first, then positions the window only when it still sits at the origin.
		/// maxChars 0 means NGUI applies no length limit. trueTypeFont picks the Arial font over
		/// the bitmap font.
		/// </summary>
		public void SetParameters(string windowName, string message, string inputText, string positiveButton, string negativeButton, int maxChars = 0, bool focus = false, bool trueTypeFont = false)
		{
			Input.label.text = Input.value = null;
			if (Position == Vector3.zero)
				SetPosition();
			Focus = focus;
			Input.label.ambigiousFont = trueTypeFont ? (UnityEngine.Object)_unityFont : _nguiFont;
			Input.characterLimit = maxChars;
			Input.defaultText = inputText;
			base.SetParameters(windowName, message, positiveButton, negativeButton);
			// Anchors are refreshed after the base has written the new message text.
			MessageLabel.ResetAndUpdateAnchors();
		}

		/// <summary>
		/// A null or empty list is logged and ignored, so any list set earlier stays in force.
		/// </summary>
		public void SetValidationSymbols(params char[] validationSymbols)
		{
			if (validationSymbols == null || validationSymbols.Length == 0)
			{
				SLogger.LogError("Validation symbols is empty!");
				return;
			}
			_validationSymbols = validationSymbols;
		}
		
		#endregion

		#region Overrides of DialogWindowView

		/// <summary>
		/// Only top offsets given while the message is not shrinking are kept and used to move the
		/// window; the base always gets the call first.
		/// </summary>
		public override void SetOffset(int offset, OffsetDirection offsetDirection)
		{
			base.SetOffset(offset, offsetDirection);
			if (offsetDirection != OffsetDirection.Top || IsShrinking)
				return;
			_offset = offset;
			SetPosition();
		}

		protected int _offset;
		

		/// <summary>
		/// The input type and symbol list are reset here because SetParameters does not touch them.
		/// </summary>
		public override void Close()
		{
			Input.inputType = UIInput.InputType.Standard;
			_validationSymbols = null;
			_eventService.Update -= EventServiceOnUpdate;
			_keyboardVisible = false;
			
			_input.HideKeyboard();

			base.Close();
		}

		public override void Show()
		{
			// The IsShown guard stops a repeated Show from adding the update handler twice; Close
			// removes it.
			if (!IsShown)
			{
				_eventService.Update += EventServiceOnUpdate;
			}
			base.Show();
			// Focus comes from SetParameters, or from a subclass such as the multiple-input window
			// after a validation error.
			Input.Select(Focus);
		}

		#endregion

		#region Overrides of MessageView

		protected override void BackgroundOnChange()
		{
			base.BackgroundOnChange();
			
			// When the message shrinks, the stored offset is reapplied through the base
			// implementation, which leaves _offset as it is; otherwise the window is placed again.
			if (IsShrinking)
			{
				base.SetOffset(Offset.First, Offset.Second);
			}
			else
			{
				SetPosition();
			}
		}

		protected override void ChangeInterfaceDesign()
		{
			// The tint is tested before base.ChangeInterfaceDesign runs, because the base renames
			// that background sprite and the name would no longer match afterwards.
			if (!Constants.IsAlternativeDesign)
				return;

			if (Background.spriteName == "Inventory/05_ButExit")
				Input.Background.color = new Color32(98, 112, 123, 255);

			base.ChangeInterfaceDesign();
		}

		#endregion

		protected virtual void OnSubmit()
		{
			InputOnReturnKeyPressed();
		}
		
		/// <summary>
		/// Starts from the background's top edge (local y plus drawingDimensions.w) and takes the
		/// highest top edge among direct child widgets, leaving out the blocking collider. For
		/// example, a background at y 0 with top 150 and a child at y 100 with top 60 give 160.
		/// </summary>
		private float GetMaxTopPoint()
		{
			var topMost = Obj.Transform.Transform.GetComponentsInChildren<UIWidget>().Where(child => child.gameObject.transform.parent.Equals(Obj.Transform.Transform.transform) && !BlockingCollider.Equals(child)).Aggregate(Background.GetLocalPosition().y + Background.drawingDimensions.w, (current, child) => Mathf.Max(child.GetLocalPosition().y + child.drawingDimensions.w, current));
			return topMost;
		}

		/// <summary>
		/// An allowed symbol passes straight through. Any other character still passes when the
		/// bitmap font has a glyph for it, so the list adds characters and does not restrict to
		/// them. Returning '\0' makes NGUI drop the character.
		/// </summary>
		private char OnInputValidate(string text, int charIndex, char addedChar)
		{
			if (_validationSymbols != null)
			{
				foreach (var symbol in _validationSymbols)
				{
					if (symbol.Equals(addedChar))
					{
						return addedChar;
					}
				}
			}
			if (Input.label.bitmapFont != null)
			{
				return Input.label.bitmapFont.bmFont.GetGlyph(addedChar) == null ? '\0' : addedChar;
			}
			return addedChar;
		}
		/// <summary>
		/// The default y is half of NGUIScreenResolution.Z minus the top point, the background's y,
		/// the stored top offset and SmallMargin. For example, Z 1000, top point 300, background y
		/// 0 and offset 0 give 200 minus the margin.
		/// </summary>
		private void SetPosition()
		{
			
			var higher = new Vector3(Position.x, Planet.Tools.Tools.NGUIScreenResolution.Z / 2 - GetMaxTopPoint() - Background.GetLocalPosition().y - _offset - Planet.Tools.Tools.SmallMargin, Position.z);
			// While the keyboard is up, the target is based on the keyboard height plus the
			// selected input's lower half-height, with 42 more on Android. The window is only ever
			// moved up, never down.
			if (_keyboardVisible)
			{
				var input = UIInput.selection as UIInputAdvanced;
				if (input != null && input.transform != null)
				{
					var inputYPos = -input.GetLocalPosition().y + input.Background.height * .5f;
					var y = DeviceInfo.KeyboardHeight - Planet.Tools.Tools.NGUIScreenResolution.Z * 0.5f + inputYPos;
					if (DeviceInfo.Platform == DeviceInfo.PlatformType.Android)
						y += 42;
					higher = new Vector3(
						Obj.Transform.LocalPosition.x,
						y,
						Obj.Transform.LocalPosition.z);
				}

				if (Position.y < higher.y)
					Position = higher;
			}
			else {
				Position = higher;
			}
		}

		/// <summary>
		/// Runs every frame while the window is shown and does work only when the keyboard's
		/// visibility changes.
		/// </summary>
		private void EventServiceOnUpdate()
		{
			var value = TouchScreenKeyboard.visible;
			if (value != _keyboardVisible)
			{
				_keyboardVisible = value;
				// The new state is stored before this check. So a keyboard that reports zero
				// height leaves the window where it is until the visibility changes again.
				if (value && DeviceInfo.KeyboardHeight == 0)
				{
					SLogger.LogWarning(SLogger.LogComponents.GUI, () => "DeviceInfo.KeyboardHeight == 0");
					return;
				}
				SetPosition();
			}
		}

		private char[] _validationSymbols;
		protected bool Focus;
		private bool _keyboardVisible;
		private readonly IUnityEventService _eventService;
		private readonly UIFont _nguiFont;
		private readonly Font _unityFont;
		protected readonly IDelayedStartLauncher DelayedStartLauncher;
	}
}
