using UnityEngine;

namespace Planet.View.Environment
{
    /// <summary>
    /// Represents visible game object that in this specific game is a Star
    /// </summary>
    public interface IStarGameObject : IEnvironmentGameObject
    {
        /// <summary>
        /// Gets or sets local scale of Star
        /// </summary>
        Vector3 LocalScale { get; set; }

        /// <summary>
        /// Returns mesh filter of Star game object
        /// </summary>
        MeshFilter MeshFilter { get; }

        /// <summary>
        /// Destroys star
        /// </summary>
        void Destroy();
    }
}
