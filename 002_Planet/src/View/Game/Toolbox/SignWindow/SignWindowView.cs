/*
 * Shows a text-entry window for a sign, drawn over the wood block texture from the atlas. Clicking
 * the blocking collider, submitting the input and pressing the inherited close button all end in
 * OnEscapePressed. Each Show starts with an empty, focused input.
 */
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HotbarView;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using Planet.Model.Atlas;
using Planet.Service.Localization;

namespace Planet.View.Game.Toolbox.SignWindow
{
	public class SignWindowView : ToolboxWindowView, ISignWindowView
	{
		public UIInputAdvanced Input => _input;
		/// <summary>
		/// This is the label's text after NGUI processing, which can differ from the raw input
		/// value.
		/// </summary>
		public string ProcessedText => _inputLabel.processedText;

		private const string WoodSignTexture = "wood";

		[Specify("BlockingCollider")] private UIWidget _blockingCollider;
		[Specify("BackgroundInner/TextInput")] private UIInputAdvanced _input;
		[Specify("BackgroundInner/TextInput/Label")] private UILabel _inputLabel;
		/// <summary>
		/// Uses the same path as _input, so the texture and the input are components found at one
		/// node.
		/// </summary>
		[Specify("BackgroundInner/TextInput")] private UITexture _texture;

		public SignWindowView([Resource("Prefabs/View/Game/Toolbox/SignWindow",
				ScenePath = "UIRoot/Game/Toolbox")]
			TestableGameObject obj, IUIRootInheritor uiRoot, IHotbarView hotbarView,
			IAtlasResources atlasResources, ILocalizationService localizationService) : base(obj, uiRoot, hotbarView, localizationService)
		{
			// The collider is anchored to the UI root rather than to the window itself.
			_blockingCollider.SetAnchor(uiRoot.Transform);
			// The wood texture rect is scaled by 1 and 0.5 before being used as the sign's UVs.
			_texture.uvRect = atlasResources.GetBlockTextureRect(WoodSignTexture).Scale(1,0.5f);
			UIEventListener.Get(_blockingCollider.gameObject).onClick += go => BlockingColliderOnClick();
			EventDelegate.Add(Input.onSubmit, OnSubmit);
		}
		
		public override void Close()
		{
			Input.inputType = UIInput.InputType.Standard;
			base.Close();
		}

		public override void Show()
		{
			base.Show();
			Input.Value = string.Empty;
			Input.Select(true);
		}

		private void BlockingColliderOnClick()
		{
			OnEscapePressed();
		}

		private void OnSubmit()
		{
			OnEscapePressed();
		}
	}
}
