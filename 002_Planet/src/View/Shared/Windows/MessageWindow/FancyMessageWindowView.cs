/*
 * Shows a message window whose title anchor moves to a fixed top offset of 40 when no window name
 * is given, and goes back to the offset read from the prefab when a name is given.
 */
using Planet.Service.Localization;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Shared.Windows.MessageWindow
{
	public class FancyMessageWindowView : MessageWindowView, IFancyMessageWindowView
	{
		public FancyMessageWindowView(
			[Resource("Prefabs/View/Shared/Windows/FancyMessageWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
			IUIRootInheritor inheritor,
			ILocalizationService localizationService
		)
			: base(obj, inheritor, localizationService)
		{
			// The prefab's title offset is read once here so that it can be restored after a call
			// without a title.
			_defaultTopAnchorAbsolute = WindowLabel.topAnchor.absolute;
		}

		public override void SetParameters(string windowName, string messageText, string negativeButton = null)
		{
			base.SetParameters(windowName, messageText, negativeButton);

			// An empty or null name selects 40; any other name restores the stored prefab value.
			WindowLabel.topAnchor.absolute = string.IsNullOrEmpty(windowName) ? HiddenTopAnchorAbsolute : _defaultTopAnchorAbsolute;
		}

		private const int HiddenTopAnchorAbsolute = 40;

		private readonly int _defaultTopAnchorAbsolute;
	}
}
