/*
 * Pushes a modal controller so that it appears only once, on top: if it is already stacked, it is
 * taken out and the rest of the stack is rebuilt before the normal push.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Controller;

namespace Planet.View {
    internal class ModalViewStack : ViewStack, IModalViewStack {
        public override void Push(IInteractableViewController viewController) {
            if (Stack.Contains(viewController)) {
                List<IInteractableViewController> stackedMenus = Stack.Reverse().ToList();
                stackedMenus.Remove(viewController);

                Stack.Clear();
                foreach (IInteractableViewController stackedMenu in stackedMenus) {
                    Stack.Push(stackedMenu);
                }
            }
            
            base.Push(viewController);
        }
    }
}
