using UnityEngine;

namespace Planet.View.Environment
{
    /// <summary>
    /// Represents visible game object that in this specific game is a Sun
    /// </summary>
    public interface ISunGameObject : IEnvironmentGameObject
    {
        /// <summary>
        /// Gets or sets local scale of Sun
        /// </summary>
        Vector3 LocalScale { get; set; }

        /// <summary>
        /// Returns mesh renderer of Sun game object
        /// </summary>
        MeshRenderer MeshRenderer { get; }


        /// <summary>
        /// Sets main color of sun
        /// </summary>
        /// <param name="color">Color of sun</param>
        void SetColor(Color32 color);
    }
}
