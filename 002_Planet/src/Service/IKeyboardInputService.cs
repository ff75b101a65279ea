/*
 * Keyboard input contract with enable, disable, a settable lock and an Escape event.
 */
using System;

namespace Planet.Service
{
    public interface IKeyboardInputService
    {
        bool Lock { get; set; }
        event Action EscapePressed;
        void Enable();
        void Disable();
    }
}
