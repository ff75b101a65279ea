/*
 * Declares a modal window contract offering several input forms: email login, registration and
 * confirmation, parental-control passwords and account passwords. Closed reports the pressed
 * button together with an IMultipleInputWindowViewModel.
 */
using System;
using Planet.Enums.View;
using Planet.Model.View.Windows;

namespace Planet.Controller.MultipleInputWindow
{
    public interface IMultipleInputWindowController : IModalBaseViewController
    {
        event Action<WindowButtonType, IMultipleInputWindowViewModel> Closed;

        void ShowEmailConfirmationInput();

        /// <summary>
        /// Both arguments are optional and default to null, so ShowEmailLogin() is a valid call;
        /// ShowEmailRegistration takes the same pair of arguments.
        /// </summary>
        void ShowEmailLogin(IMultipleInputWindowViewModel model = null, string email = null);

        void ShowEmailRegistration(IMultipleInputWindowViewModel model = null, string email = null);

        void ShowNewParentalControlPasswordInput(IMultipleInputWindowViewModel model = null);

        void ShowParentalControlRegistration(IMultipleInputWindowViewModel model = null);

        void ShowSendConfirmationCodeAgain();

        void ShowUserAuthPasswordInput(IMultipleInputWindowViewModel model = null);
    }
}
