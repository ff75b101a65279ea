/*
 * Base view controller contract: expose the view and whether it is shown, show it, and close it,
 * optionally forcibly.
 */
using Planet.View;
using Zenjector.Interface;

namespace Planet.Controller
{
    public interface IViewController : IReleasable
    {
        bool IsShown { get; }

        IView View { get; }

        void Close(bool forcibly = false);

        void ShowView();
    }
}
