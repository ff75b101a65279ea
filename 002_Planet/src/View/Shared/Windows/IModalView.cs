/*
 * Offsettable view with a settable position and a call that resets button state.
 */
using UnityEngine;

namespace Planet.View.Shared.Windows
{
    public interface IModalView : IOffsettableView
    {
        Vector3 Position { get; set; }

        void ResetButtonsState();
    }
}
