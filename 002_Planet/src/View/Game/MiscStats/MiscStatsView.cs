using Planet.Service.Localization;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Planet.View.Game.HUD;

namespace Planet.View.Game.MiscStats
{
	/// <summary>
	/// HUD panel that holds the timed icons of miscellaneous stats; callers attach them under
	/// ItemsTransform.
	/// </summary>
	internal class MiscStatsView : WidgetView, IMiscStatsView
	{
		[Specify("Items")] private UIPanel _items;

		public MiscStatsView([Resource("Prefabs/View/Game/HUD/MiscStats", ScenePath = "UIRoot/Game/HUD")]
							  TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
		{
			ItemsTransform = new UnityTransform(_items.gameObject);
		}

		public ITransform ItemsTransform { get; private set; }
	}
}
