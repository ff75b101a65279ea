/*
 * Renders a spider that can turn invisible. EnableRenderer swaps the base class's DefaultShader
 * and OutlineShader between the masked-tint pair and a semi-transparent shader, so later highlight
 * changes keep the chosen look. It also records the visibility flag that SetColor reads.
 */
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.View.Entity.Interpolation;
using UnityEngine;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public interface ISpiderMobView : IMobEntityView
    {
    }

    public class SpiderMobView : MobEntityHierarchyView, ISpiderMobView
    {
        private const string DefaultShaderPath = "Entity/Masked Tint/Opaque";
        private const string OutlineShaderPath = "Entity/Masked Tint/Outline";

        private readonly Shader _defaultShader;
        private readonly Shader _outlineShader;

        private Shader _invisibilityShader;
        /// <summary>
        /// Found on first use and then cached.
        /// </summary>
        private Shader InvisibilityShader => _invisibilityShader ?? (_invisibilityShader = Shader.Find("Entity/Semi-transparent2Side"));

        private bool _isVisible;

        protected override int MaxSkinIndex => 2;
        protected override string TextureName => "Spider";

        public SpiderMobView([Resource("Prefabs/Entity/Spider", Name = "Spider", ScenePath = "Entities/Mobs")]
            TestableGameObject obj, ISpiderMob spiderMapEntity, IUnityEventService eventService, IEntityMovementInterpolator movementInterpolator,
            IAtlasResources atlasResources)
            : base(obj, spiderMapEntity, eventService, movementInterpolator, atlasResources)
        {
            DefaultShader = _defaultShader = Shader.Find(DefaultShaderPath);
            OutlineShader = _outlineShader = Shader.Find(OutlineShaderPath);
        }

        public override void SetColor(Color color)
        {
            // While hidden the material is plain white, so no tint is applied.
            ModelRenderer.material.color = _isVisible ? color : Color.white;
        }

        protected override void EnableRenderer(bool state)
        {
            _isVisible = state;

            OutlineShader = state ? _outlineShader : InvisibilityShader;
            DefaultShader = state ? _defaultShader : InvisibilityShader;

            // When hiding, the current material switches at once. Shadow projection follows the
            // same flag.
            if (!state)
            {
                ModelRenderer.material.shader = InvisibilityShader;
            }

            ShadowProjector.enabled = state;
        }
    }
}
