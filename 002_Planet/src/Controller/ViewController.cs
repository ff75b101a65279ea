/*
 * Base for controllers that wrap a single view: showing and closing go straight to the view,
 * IsShown reads its state, and Release returns an empty list for subclasses to extend.
 */
using System.Collections.Generic;
using Planet.View;
using Zenjector.Interface;

namespace Planet.Controller
{
    public abstract class ViewController : IViewController
    {
        protected ViewController(IView view)
        {
            View = view;
        }

        public bool IsShown => View.IsShown;

        public IView View { get; private set; }

        public virtual IList<IReleasable> Release()
        {
            return new List<IReleasable>();
        }

        public virtual void Close(bool forcibly = false)
        {
            if (View.IsShown)
            {
                View.Close();
            }
        }

        public virtual void ShowView()
        {
            View.Show();
        }
    }
}
