/*
 * Wraps the material of one renderer so an armor piece can be tinted, mapped to a texture region,
 * given an outline color or switched to another shader. Unity's Renderer.material gives a
 * per-renderer material instance, so OnDestroy destroys that instance.
 */
using UnityEngine;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Game.Toolbox.ArmorWindow.Components
{
	public class ArmorModel : TestableComponent
	{
		[Specify]
        private readonly Renderer _renderer;
        
		private const string OutlineColor = "_OutlineColor";

        /// <summary>
        /// Base tint that SetColor multiplies into every color; the default white leaves the color
        /// unchanged.
        /// </summary>
        public Color CurrentColor { get; set; }
        public Material Material => _material;
        private readonly Material _material;

        public Shader Shader
        {
            get => _material.shader;
            set => _material.shader = value;
        }

        public ArmorModel(TestableGameObject obj) : base(obj)
        {
            _material = _renderer.material;
            CurrentColor = Color.white;
        }

        public override void OnDestroy()
        {
            Object.Destroy(_material);
        }

        public void SetColor(Color color)
        {
            // Colors multiply per channel, e.g. CurrentColor (1, 0.5, 1, 1) times (0.8, 0.8, 0.8,
            // 1) gives (0.8, 0.4, 0.8, 1).
            _material.color = CurrentColor * color;
        }

        public void SetMaterial(Rect textureRect)
        {
            // Rect.zero means keep the current mapping.
            if (textureRect == Rect.zero)
                return;
            // The rect's size becomes the tiling and its min corner the offset, e.g. rect (0.25,
            // 0.5, 0.25, 0.25) gives scale (0.25, 0.25) and offset (0.25, 0.5).
            _material.mainTextureScale = new Vector2(textureRect.width, textureRect.height);
            _material.mainTextureOffset = new Vector2(textureRect.xMin, textureRect.yMin);
        }

        public bool SetOutlineColor(Color color)
        {
            // Returns false when the shader has no outline property, so the caller can tell the
            // color was not applied.
            if (!_material.HasProperty(OutlineColor))
                return false;
            _material.SetColor(OutlineColor, color);
            return true;
        }
	}
}
