/*
 * Controls a sky camera: background color, active and skybox toggles, field of view, a followed
 * ITransform and a readable Position.
 */
using Zenjector.Attributes;
using Zenjector.Interface;
using UnityEngine;

namespace Planet.Tools
{
    [Wrappable]
    public interface ISkyCameraController : IReleasable
    {
        Color32 BackgroundColor { get; set; }

        Vector3 Position { get; }

        void SetActive(bool state);

        void SetActiveSkybox(bool state);

        void SetFieldOfView(int value);

        void SetFollowCamera(ITransform transform);
    }
}
