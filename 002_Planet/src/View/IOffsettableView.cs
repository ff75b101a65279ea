/*
 * An interactable view that can be offset by an amount in an OffsetDirection.
 */
using Planet.Ads;
using UnityEngine;

namespace Planet.View
{
    public interface IOffsettableView : IInteractableView
    {
        void SetOffset(int offset, OffsetDirection offsetDirection);
    }
}
