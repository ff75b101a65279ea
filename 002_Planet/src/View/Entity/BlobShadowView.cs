/*
 * Shows or hides the shadow object by toggling its active state.
 */
using UnityEngine;

namespace Planet.View.Entity
{
    public class BlobShadowView : IShadowView
    {
        public void SetShadowActive(GameObject shadowGameObject, bool value)
        {
            shadowGameObject.SetActive(value);
        }
    }
}
