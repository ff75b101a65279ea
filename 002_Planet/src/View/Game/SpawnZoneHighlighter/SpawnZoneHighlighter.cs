using Planet.Model.Map;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Game.SpawnZoneHighlighter
{
    /// <summary>
    /// Translucent walls around the spawn zone of the map, from the bottom of the world to its
    /// top, so players see where building is not allowed. IsEnabled is the player's choice;
    /// Show and Hide follow the game.
    /// </summary>
    internal class SpawnZoneHighlighter : TestableComponent, ISpawnZoneHighlighter
    {
        private bool _hasZone;

        public SpawnZoneHighlighter([Resource("Prefabs/Map/SpawnZoneHighlighter", ScenePath = "Map")] TestableGameObject obj) : base(obj)
        {
            IsEnabled = true;
            Obj.SetActive(false);
        }

        public bool IsDisplayed => Obj.activeSelf;

        public bool IsEnabled { get; set; }

        public void Destroy()
        {
            Obj.Destroy();
        }

        public void Hide()
        {
            Obj.SetActive(false);
        }

        /// <summary>
        /// Shows the walls placed by the last UpdateAndShow, when highlighting is wanted.
        /// </summary>
        public void Show()
        {
            Obj.SetActive(IsEnabled && _hasZone);
        }

        /// <summary>
        /// Fits the walls to the map's spawn zone (centre and size on the ground) and shows them.
        /// </summary>
        public void UpdateAndShow(IMap map)
        {
            var centerAndSize = map.GetSpawnZoneCenterAndSize();
            var center = centerAndSize.First;
            var size = centerAndSize.Second;
            var height = map.WorldHeight;

            Obj.Transform.Position = new Vector3(center.x, height * 0.5f, center.y);
            Obj.Transform.LocalScale = new Vector3(size.X, height, size.Z);
            _hasZone = true;
            Show();
        }
    }
}
