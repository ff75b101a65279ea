using UnityEngine;

namespace Planet.View.Environment
{
    /// <summary>
    /// A single cloud object in the sky. Clouds are moved by Translate, not repositioned.
    /// </summary>
    public interface ICloudGameObject
    {
        /// <summary>
        /// Returns local position of cloud object
        /// </summary>
        Vector3 LocalPosition { get; set; }

        /// <summary>
        /// Returns MeshFilter component of cloud object
        /// </summary>
        MeshFilter MeshFilter { get; }

        /// <summary>
        /// Returns MeshRenderer component of cloud object
        /// </summary>
        MeshRenderer Renderer { get; }

        /// <summary>
        /// Destroys cloud object
        /// </summary>
        void Destroy();

        /// <summary>
        /// Translates cloud on fixed value
        /// </summary>
        /// <param name="x">X axis</param>
        /// <param name="y">Y axis</param>
        /// <param name="z">Z axis</param>
        void Translate(float x, float y, float z);
    };
}
