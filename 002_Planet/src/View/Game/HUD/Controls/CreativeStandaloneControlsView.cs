/*
 * Shows the desktop creative HUD by reusing the standalone controls prefab and base setup, then
 * making the fly indicator visible. Fly state is not kept in a field: it lives in the active flags
 * of the indicator's "IconActive" and "Icon" children.
 */
using Planet.Service.Localization;
using Planet.View.Game.HUD;
using Planet.View.Game.HUD.Controls;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Controls
{
	using Zenjector.Impl;

	/// <summary>
	/// Controls for desktop in creative.
	/// </summary>
	public class CreativeStandaloneControlsView : StandaloneControlsView, ICreativeStandaloneControlsView
	{
		public CreativeStandaloneControlsView([Resource("Prefabs/View/Game/HUD/StandaloneControls", ScenePath = "UIRoot/Game", DontCreateDuplicates = true)] TestableGameObject obj, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) : base(obj, uiRootInheritor, localizationService)
		{
			FlyIndicator.SetActive(true);
		}

		public bool IsFlyMode
		{
			get
			{
				// The getter reads only "IconActive", so the result depends on the setter keeping
				// the two children opposite.
				return FlyIndicator.transform.Find("IconActive").gameObject.activeSelf;
			}
			set
			{
				// Exactly one child is shown: "IconActive" while flying, "Icon" otherwise.
				FlyIndicator.transform.Find("IconActive").gameObject.SetActive(value);
				FlyIndicator.transform.Find("Icon").gameObject.SetActive(!value);
			}
		}
	}
}
