using Planet.Service.Localization;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Module;

namespace Planet.View.Game.HUD.Controls
{
	/// <summary>
	/// Purpose of this class separate 2 modes: creative and survival. So in survival mode fly indicator will be hide.
	/// </summary>
	public class SurvivalStandaloneControlsView : StandaloneControlsView
	{
		public SurvivalStandaloneControlsView([Resource("Prefabs/View/Game/HUD/StandaloneControls", ScenePath = "UIRoot/Game", DontCreateDuplicates = true)] TestableGameObject obj, IUIRootInheritor uiRootInheritor, ILocalizationService localizationService) : base(obj, uiRootInheritor, localizationService)
		{
			// The sneak indicator moves into the hidden fly indicator's slot, so no gap is left.
			FlyIndicator.SetActive(false);
			SneakIndicator.transform.localPosition = FlyIndicator.transform.localPosition;
		}
	}
}
