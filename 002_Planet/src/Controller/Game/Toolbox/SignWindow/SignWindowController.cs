/*
 * Runs the sign editing window: it limits the input to 64 characters, breaks lines automatically
 * while the player types, and reports the view's processed text to the Closed subscriber when the
 * window closes.
 */
using System;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Tools.Extensions;
using Planet.View;
using Planet.View.Game.Toolbox.SignWindow;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.SignWindow
{
    public class SignWindowController : ToolboxWindowController, ISignWindowController
    {
        private readonly ISignWindowView _view;

        private Action<string> _closed;

        private int _lastLength;

        public SignWindowController(ISignWindowView view, IViewStack viewStack, IAdsToolsController adsToolsController) 
            : base(view, viewStack, adsToolsController)
        {
            _view = view;
            Initialize();
        }

        public event Action<string> Closed
        {
            add
            {
                // Adding a handler first drops all previous ones, so only the most recently added
                // handler gets the text.
                _closed = null;
                _closed += value;
            }
            remove
            {
                _closed -= value;
            }
        }

        public void Show()
        {
            // Taking the current length before showing makes the first edit compare against the
            // text already in the input.
            _lastLength = _view.Input.Value.Length;
            ShowView(true);
        }

        private void Initialize()
        {
            _view.Input.characterLimit = 64;
            
            // The change list is replaced, so the delegate below is the only listener on this
            // input.
            _view.Input.onChange = new System.Collections.Generic.List<EventDelegate>();
            EventDelegate.Add(_view.Input.onChange, () =>
            {
                var grew = _view.Input.Value.Length > _lastLength;
                _lastLength = _view.Input.Value.Length;

                // A newline is appended only when the text grew and the current line reaches 15
                // characters: with no newline LastIndexOf gives -1, so 15 characters give 15 -
                // (-1) = 16; after a newline at index 15 the next break comes at length 31.
                if (grew && (_view.Input.Value.Length - _view.Input.Value.LastIndexOf("\n", StringComparison.Ordinal)) % 16 == 0)
                {
                    _view.Input.Set(_view.Input.Value + "\n", true);
                }
            });
        }

        private void OnClosed(string text)
        {
            var handler = _closed;

            if (handler != null)
            {
                handler(text);
            }
        }

        protected override void OnClosed()
        {
            OnClosed(_view.ProcessedText);
        }
    }
}
