using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Environment
{
    /// <summary>
    /// Provides management API of environmental game objects (moon, sun, star and other)
    /// </summary>
    public interface IEnvironmentGameObject : IReleasable
    {
        /// <summary>
        /// Gets or sets local position of celestial body 
        /// </summary>
        Vector3 LocalPosition { get; set; }

        /// <summary>
        /// Gets transform object for controlling the location and behavior of celestial body
        /// </summary>
        ITransform Transform { get; }

        /// <summary>
        /// Changes the behavior of the local axis of celestial body  
        /// </summary>
        /// <param name="vector">Target vector</param>
        void LookAt(Vector3 vector);

        /// <summary>
        /// Activates/deactivates GameObject of the celestial object in  world space
        /// </summary>
        /// <param name="value">Switch (object is active or not)</param>
        void SetActive(bool value);
    }
}
