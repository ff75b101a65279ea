/*
 * A shadow view that does nothing: SetShadowActive ignores both arguments.
 */
namespace Planet.View.Entity
{
    using UnityEngine;

    public class NoShadowView : IShadowView
    {
        public void SetShadowActive(GameObject shadowGameObject, bool value)
        {
        }
    }
}
