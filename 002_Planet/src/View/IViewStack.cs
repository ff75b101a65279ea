/*
 * A stack of interactable view controllers with Push, Peek and Pop. It also has Remove and
 * Contains for any given entry, Clear, Count, Any and AnyIsShown.
 */
using Planet.Controller;

namespace Planet.View
{
    public interface IViewStack
    {
        int Count { get; }

        bool Any();

        void Clear();

        bool Contains(IInteractableViewController modalViewController);

        IInteractableViewController Peek();

        IInteractableViewController Pop();

        void Push(IInteractableViewController viewController);

        void Remove(IInteractableViewController interactableViewController);
        bool AnyIsShown();
    }
}
