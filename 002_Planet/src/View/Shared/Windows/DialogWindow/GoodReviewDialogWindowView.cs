using Planet.Service.Localization;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Constants = Planet.Enums.Constants;

namespace Planet.View.Shared.Windows.DialogWindow
{
	public class GoodReviewDialogWindowView : DialogWindowView, IGoodReviewDialogWindowView
	{
		/// <summary>
		/// Keeps clicks outside this dialog from closing it.
		/// </summary>
		public GoodReviewDialogWindowView(
			[Resource("Prefabs/View/Shared/Windows/GoodReviewDialogWindow", ScenePath = "UIRoot/ModalWindowsPanel")] TestableGameObject obj,
			IUIRootInheritor inheritor,
			ILocalizationService localizationService
		)
			: base(obj, inheritor, localizationService)
		{
		}

		/// <summary>
		/// The flag is set again on every Show because OnClosed sets it back to true after each
		/// close.
		/// </summary>
		public override void Show()
		{
			CloseByOutsideClick = false;
			base.Show();
		}
	}
}
