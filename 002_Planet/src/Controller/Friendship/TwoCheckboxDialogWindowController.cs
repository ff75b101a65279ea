/*
 * Controls friendship dialogs that carry two permission checkboxes: edit first and teleport
 * second. Each Show method fills the shared view with a message built from the username, two
 * button labels and the starting checkbox states, and then shows it. When the view closes, the
 * handler closes the window on the negative button and runs the base close handling. It then
 * raises Closed with the button pressed and both checkbox values, so the caller reads the chosen
 * permissions.
 */
using System;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums;
using Planet.Enums.View;
using Planet.View;
using Planet.View.Friendship;

namespace Planet.Controller.Friendship
{
    public class TwoCheckboxDialogWindowController : DialogWindowController, ITwoCheckboxDialogWindowController
    {
        private readonly ITwoCheckboxDialogWindowView _view;

        public TwoCheckboxDialogWindowController(
            IViewStack viewStack,
            ITwoCheckboxDialogWindowView view,
            IModalViewStack modalViewStack,
            IAdsToolsController adsToolsController) 
            : base(viewStack, view, modalViewStack, adsToolsController)
        {
            _view = view;
            // Subscribed once in the constructor and never removed, so this one handler serves
            // every dialog the controller shows.
            _view.Closed += ViewOnClosed;
        }

        /// <summary>
        /// Arguments are the button pressed, then the edit checkbox, then the teleport checkbox, in
        /// the order SetParameters placed them.
        /// </summary>
        public event Action<WindowButtonType, bool, bool> Closed;

        public void ShowFriendshipPermissionsChangeRequestReceivedWindow(string username, bool allowEdit, bool allowTeleport)
        {
            // The first checkbox is always edit and the second is teleport. The Closed arguments
            // depend on this order in all three Show methods.
            _view.SetParameters(
                string.Format(LangResources.Friendship.PermissionsChangeRequested, username),
                null,
                LangResources.Windows.Accept,
                LangResources.Windows.Decline,
                allowEdit,
                LangResources.Friendship.AllowEditPermission,
                allowTeleport,
                LangResources.Friendship.AllowTeleportPermission);
            
            ShowView();
        }

        public void ShowFriendshipRequestReceivedWindow(string username, bool allowEdit, bool allowTeleport)
        {
            _view.SetParameters(
                string.Format(LangResources.Friendship.FriendshipRequestRecievedPermissions, username),
                null,
                LangResources.Windows.Accept,
                LangResources.Windows.Decline,
                allowEdit,
                LangResources.Friendship.AllowEditPermission,
                allowTeleport,
                LangResources.Friendship.AllowTeleportPermission);

            ShowView();
        }

        public void ShowFriendshipRequestSendWindow(string username, bool allowEdit, bool allowTeleport)
        {
            // Unlike the two incoming-request dialogs, this one uses Send and Cancel labels.
            _view.SetParameters(
                string.Format(LangResources.Friendship.FriendshipRequestSendPermissions, username),
                null,
                LangResources.Windows.Send,
                LangResources.Windows.Cancel,
                allowEdit,
                LangResources.Friendship.AllowEditPermission,
                allowTeleport,
                LangResources.Friendship.AllowTeleportPermission);

            ShowView();
        }

        private void ViewOnClosed(WindowButtonType buttonType, bool firstCheckboxValue, bool secondCheckboxValue)
        {
            // Only the negative button closes the window here, passing false; other buttons are
            // left to the base handler.
            if (buttonType == WindowButtonType.Negative)
                Close(false);
            base.ViewOnClosed(buttonType);
            
            // Raised last, after the window has been handled, and skipped when no one is
            // subscribed.
            if (Closed != null) Closed(buttonType, firstCheckboxValue, secondCheckboxValue);
        }
    }
}
