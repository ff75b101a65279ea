using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Map
{
    /// <summary>
    /// Marker of the player's home point in the world; it shows only where a position is set and
    /// the marker is allowed.
    /// </summary>
    internal class HomePointGameObject : TestableComponent, IHomePointGameObject
    {
        private Vector3? _position;

        public HomePointGameObject([Resource("Prefabs/Map/HomePoint", ScenePath = "Map")] TestableGameObject obj) : base(obj)
        {
            Obj.SetActive(false);
        }

        public bool ShouldBeDisplayed { get; set; }

        /// <summary>
        /// Null takes the marker away.
        /// </summary>
        public void UpdatePosition(Vector3? position)
        {
            _position = position;
            if (_position.HasValue)
            {
                Obj.Transform.Position = _position.Value;
            }

            UpdateVisibilityState();
        }

        public void UpdateVisibilityState()
        {
            Obj.SetActive(ShouldBeDisplayed && _position.HasValue);
        }
    }
}
