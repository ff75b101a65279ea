using UnityEngine;

namespace Planet.View.Environment
{
    /// <summary>
    /// Represents visible game object that in this specific game is a Moon
    /// </summary>
    public interface IMoonGameObject : IEnvironmentGameObject
    {
        /// <summary>
        /// Gets or sets local scale of Moon
        /// </summary>
        Vector3 LocalScale { get; set; }

        /// <summary>
        /// Returns mesh renderer of Moon game object
        /// </summary>
        MeshRenderer MeshRenderer { get; }
    }
}
