using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Map
{
    /// <summary>
    /// Text shown in the world, like the words on a sign. Pooled.
    /// </summary>
    internal class TextMeshGameObject : RuntimeInstantiatedItem, ITextMeshGameObject
    {
        [Specify("Text")]
        private UILabel _label;

        public TextMeshGameObject([Resource("Prefabs/Map/TextMesh", ScenePath = "Map")] TestableGameObject obj) : base(obj)
        {
        }

        public void Init(string text)
        {
            _label.text = text;
        }

        public void OnGetFromPool()
        {
            Obj.SetActive(true);
        }

        public void OnPutToPool()
        {
            _label.text = string.Empty;
            Obj.SetActive(false);
        }

        /// <summary>
        /// The text stands at the block plus the correction, turned by the angle around the
        /// vertical, and is moved by offsetZ along its facing so it sits just off the board.
        /// </summary>
        public void SetConfiguration(Vector3 worldPos, float angle, float offsetZ, Vector3 correction)
        {
            var rotation = Quaternion.Euler(0f, angle, 0f);
            Obj.Transform.Rotation = rotation;
            Obj.Transform.Position = worldPos + correction + rotation * new Vector3(0f, 0f, offsetZ);
        }
    }
}
