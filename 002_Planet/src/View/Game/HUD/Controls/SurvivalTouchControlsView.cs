using Planet.Service.Localization;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Controls
{
	using UnityEngine;

	/// <summary>
	/// Purpose of this class separate 2 modes: creative and survival. So in survival mode fly button will be hide, height of the controls widget considerably smaller.
	/// </summary>
	public class SurvivalTouchControlsView : TouchControlsView
	{
		protected override int WidgetHeight
		{
			// Fixed height for the survival layout, which has no fly button.
			get { return 166; }
		}

		public SurvivalTouchControlsView([Resource("Prefabs/View/Game/HUD/Controls", ScenePath = "UIRoot/Game", DontCreateDuplicates = true)] TestableGameObject obj, IJoystick joystick, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) : base(obj, joystick, uiRootInheritor, localizationService)
		{
			// Survival has no flying, so the fly button is hidden.
			FlyButton.gameObject.SetActive(false);
		}
	}
}
