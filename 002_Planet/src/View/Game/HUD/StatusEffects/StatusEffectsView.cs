/*
 * Loads the status-effects HUD prefab under UIRoot/Game/HUD and exposes its injected "Items" panel
 * as a UnityTransform, so callers can reach the container for effect items.
 */
using Planet.Service.Localization;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.HUD.StatusEffects
{
	internal class StatusEffectsView : WidgetView, IStatusEffectsView
	{
		public UnityTransform ItemsTransform { get; private set; }

		[Specify("Items")] private UIPanel _items;

		public StatusEffectsView([Resource("Prefabs/View/Game/HUD/StatusEffects", ScenePath = "UIRoot/Game/HUD")]
							  TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService)
		{
			ItemsTransform = new UnityTransform(_items.gameObject);
		}
	}
}
