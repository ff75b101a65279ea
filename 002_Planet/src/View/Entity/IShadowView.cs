using Planet.Model.Map.Block;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.View.Entity
{
    /// <summary>
    /// Controls the blob shadow of an entity. The shadow object is passed in each call, so one
    /// implementation can serve many entities.
    /// </summary>
    public interface IShadowView
    {
        /// <summary>
        /// Makes shadow blob visible or invisible
        /// </summary>
        /// <param name="shadowGameObject">Shadow GameObject</param>
        /// <param name="value">Visibility flag</param>
        void SetShadowActive(GameObject shadowGameObject, bool value);
    }
}
