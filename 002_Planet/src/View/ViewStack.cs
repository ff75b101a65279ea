/*
 * Keeps interactable view controllers in a list-backed stack whose end is the top. Besides push,
 * pop and peek, it can test membership and remove any entry, and Peek and Pop return null on an
 * empty stack.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller;

namespace Planet.View {
    public class ViewStack : IViewStack {
        /// <summary>
        /// Shared with subclasses such as ModalViewStack, which rebuilds it to reorder entries.
        /// </summary>
        protected readonly ListStack<IInteractableViewController> Stack = new ListStack<IInteractableViewController>();

        public int Count {
            get { return Stack.Count; }
        }

        public bool Any() {
            return Stack.Any();
        }

        public bool AnyIsShown() {
            // True if at least one stacked controller reports IsShown; an empty stack gives false.
            return Stack.Any(v=>v.IsShown);
        }

        public void Clear() {
            if (Stack.Count == 0) {
                return;
            }
            // Controllers are closed from a copy, bottom first, so changes that closing makes to
            // the stack cannot break the loop; the stack is emptied only after all of them are
            // closed.
            IInteractableViewController[] stackedMenus = new IInteractableViewController[Stack.Count];
            Stack.CopyTo(stackedMenus);

            foreach (IInteractableViewController stackedMenu in stackedMenus) {
                stackedMenu.Close(true);
            }
            Stack.Clear();
        }

        public bool Contains(IInteractableViewController modalViewController) {
            return Stack.Contains(modalViewController);
        }

        public IInteractableViewController Peek() {
            return Stack.Count == 0 ? null : Stack.Peek();
        }

        public IInteractableViewController Pop() {
            return Stack.Count == 0 ? null : Stack.Pop();
        }

        public virtual void Push(IInteractableViewController viewController) {
            Stack.Push(viewController);
        }

        public void Remove(IInteractableViewController interactableViewController) {
            Stack.Remove(interactableViewController);
        }

        protected class ListStack<T> : IEnumerable<T> {
            private readonly List<T> _items = new List<T>();

            public int Count {
                get { return _items.Count; }
            }

            IEnumerator IEnumerable.GetEnumerator() {
                return GetEnumerator();
            }

            /// <summary>
            /// Enumerates from bottom to top, in the list's insertion order.
            /// </summary>
            public IEnumerator<T> GetEnumerator() {
                return _items.GetEnumerator();
            }

            public void Clear() {
                _items.Clear();
            }

            public bool Contains(T item) {
                return _items.Contains(item);
            }

            public void CopyTo(T[] array, int index) {
                _items.CopyTo(array, index);
            }

            public void CopyTo(T[] array) {
                _items.CopyTo(array);
            }

            public T Peek() {
                // Throws on an empty list; ViewStack.Peek checks Count first.
                return _items[_items.Count - 1];
            }

            public T Pop() {
                // Returns default, which is null for references, instead of throwing when empty.
                if (_items.Count <= 0) {
                    return default(T);
                }
                T removedItem = _items[_items.Count - 1];
                _items.RemoveAt(_items.Count - 1);
                return removedItem;
            }

            public void Push(T item) {
                _items.Add(item);
            }

            public void Remove(T item) {
                // Removes only the first match, which is the lowest copy when an item was pushed
                // more than once.
                _items.Remove(item);
            }
        }
    }
}
