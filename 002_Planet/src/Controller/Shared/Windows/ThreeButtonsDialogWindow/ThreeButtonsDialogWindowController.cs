/*
 * Fills a three-button dialog for the crash warning, the spawn-zone choice and the lost-connection
 * prompt. Each Show method passes a title, a message and three button labels. SetConfiguration
 * decides whether the neutral button appears. ViewOnClosed closes the window on Neutral and leaves
 * every button to the dialog controller's handling.
 */
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Tools;
using Planet.View;
using Planet.View.Shared.Windows.ThreeButtonDialogWindow;

namespace Planet.Controller.Shared.Windows.ThreeButtonsDialogWindow
{
    public class ThreeButtonsDialogWindowController : DialogWindowController, IThreeButtonsDialogWindowController
    {
        private readonly IThreeButtonsDialogWindowView _view;

        public ThreeButtonsDialogWindowController(IViewStack viewStack, IThreeButtonsDialogWindowView view, 
            IModalViewStack modalViewStack, IAdsToolsController adsToolsController) : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
        }

        public void ShowApplicationCrashedLastTimeDialog(int startLookRadius, int finalLookRadius)
        {
            // The message is a format string filled with the two radii, so both values appear in
            // the text.
            _view.SetParameters(LangResources.Messages.ApplicationCrashedWarning,
                string.Format(LangResources.Messages.ReducingChunkLoadRadius, startLookRadius, finalLookRadius),
                Planet.Enums.LangResources.Windows.Change, Planet.Enums.LangResources.Common.Reconnect,
                Planet.Enums.LangResources.Windows.Ok);
            _view.SetConfiguration(ThreeButtonsDialogWindowView.Configuration.NeutralButton);
            ShowView();
        }

        public void ShowChangeInSpawnZoneWithRentableChunksAvailableDialog(bool isRentAvailable)
        {
            // Without rent, both the first and third labels are TeleportToFreeChunk and Default
            // configuration is used. With rent, the first label becomes RentChunk and the neutral
            // button is shown.
            _view.SetParameters(LangResources.ChunkRent.SpawnZoneBuild, string.Empty,
                isRentAvailable ? LangResources.ChunkRent.RentChunk : LangResources.Common.TeleportToFreeChunk,
                LangResources.Windows.Later, LangResources.Common.TeleportToFreeChunk);
            _view.SetConfiguration(isRentAvailable ? ThreeButtonsDialogWindowView.Configuration.NeutralButton :
                ThreeButtonsDialogWindowView.Configuration.Default);
            ShowView();
        }

        public void ShowLostConnectionDialog()
        {            
            _view.SetParameters(LangResources.Errors.Error, LangResources.Errors.ErrorConnection2,
                LangResources.Common.Reconnect, LangResources.Messages.Report, 
                LangResources.Common.StartSurvival);
            // The neutral-button configuration is used only when the build is not creative-only
            // and the device is flagged powerful. Otherwise Default is used.
            _view.SetConfiguration(Constants.IsCreativeOnlyBuild || !DeviceInfo.IsPowerfulDevice? ThreeButtonsDialogWindowView.Configuration.Default : ThreeButtonsDialogWindowView.Configuration.NeutralButton);
            ShowView();
        }

        /// <summary>
        /// Neutral has no close in the base path, so it is closed here before the base handler
        /// runs.
        /// </summary>
        protected override void ViewOnClosed(WindowButtonType windowButtonType)
        {
            if (windowButtonType == WindowButtonType.Neutral)
            {
                Close();
            }
            base.ViewOnClosed(windowButtonType);
        }
    }
}
