/*
 * Exposes a Unity camera and a transform that belong to a UI root.
 */
using UnityEngine;

namespace Planet.View.UIRootInheritor
{
    public interface IUIRootInheritor
    {
        Camera Camera { get; }
        Transform Transform { get; }
    }
}
