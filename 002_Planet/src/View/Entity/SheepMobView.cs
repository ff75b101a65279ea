/*
 * Renders a sheep whose wool is a separate skinned mesh kept in step with the body.
 * UpdateEntityInfo stores the server's tint index and sheared flag on the shared ISheepMob model.
 * SetColor, VisualizeDamage and the two visibility setters read that model to colour the wool and
 * to show or hide it. The damage flash tween is owned by the view and must be killed in Release.
 */
using DG.Tweening;
using Planet.Model.Atlas;
using Planet.Model.Entity;
using Planet.Tools;
using Planet.View.Entity.Interpolation;
using protocol;
using System.Collections.Generic;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Entity
{
    public interface ISheepMobView : IMobEntityView
    {
    }

    public class SheepMobView : BreedableMobEntityView, ISheepMobView
    {
        [Specify("Model/wool")]
        private SkinnedMeshRenderer _woolRenderer;

        /// <summary>
        /// Both read and write the flag on the model. The setter shows the wool only while the view
        /// is enabled, mirroring the Enabled setter, so either call may come first.
        /// </summary>
        private bool WoolEnabled
        {
            get => _sheepMob.WoolEnabled;
            set
            {
                _woolRenderer.gameObject.SetActive(Enabled && value);
                _sheepMob.WoolEnabled = value;
            }
        }

        /// <summary>
        /// Sixteen wool colours indexed by the model's IndexTint, so valid indices are 0 to 15.
        /// </summary>
        private readonly Color32[] _woolColor =
        {
            new Color32(221, 221, 221, 255), new Color32(219, 125, 62, 255), new Color32(179, 80, 188, 255),
            new Color32(107, 138, 201, 255), new Color32(177, 166, 39, 255), new Color32(65, 174, 56, 255),
            new Color32(208, 132, 153, 255), new Color32(64, 64, 64, 255), new Color32(154, 161, 161, 255),
            new Color32(46, 110, 137, 255), new Color32(126, 61, 181, 255), new Color32(46, 56, 141, 255),
            new Color32(79, 50, 31, 255), new Color32(53, 70, 27, 255), new Color32(150, 52, 48, 255),
            new Color32(25, 22, 22, 255)
        };

        private readonly ISheepMob _sheepMob;
        /// <summary>
        /// Kept so that a hit arriving during a running flash is ignored and so that Release can
        /// stop the flash.
        /// </summary>
        private Tween _woolTweenColor;

        public SheepMobView([Resource("Prefabs/Entity/Sheep", Name = "Sheep", ScenePath = "Entities/Mobs")]
            TestableGameObject obj, ISheepMob sheepMapEntity, IUnityEventService eventService,
            IEntityMovementInterpolator movementInterpolator, IAtlasResources atlasResources)
            : base(obj, sheepMapEntity, eventService, movementInterpolator, atlasResources)
        {
            _sheepMob = sheepMapEntity;
        }

        /// <summary>
        /// Hides the wool together with the body, but shows it again only while the sheep is
        /// unsheared.
        /// </summary>
        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                _woolRenderer.gameObject.SetActive(WoolEnabled && value);
            }
        }

        public override void SetColor(Color color)
        {
            base.SetColor(color);
            if (_sheepMob.IndexTint >= _woolColor.Length)
            {
                SLogger.LogError($"Array index is out of range. IndexTint: {_sheepMob.IndexTint}; Sheep mob Id: {Mob.Id}");
                return;
            }

            // Colours multiply per channel. Entry (221, 221, 221) is about 0.87 in each channel,
            // so a tint of (1, 0.5, 0.5) gives roughly (0.87, 0.43, 0.43).
            _woolRenderer.material.color = _woolColor[_sheepMob.IndexTint] * color;
            // The body's second material slot also takes the wool colour. With fewer than two
            // materials the error is logged and this step is skipped.
            if (ModelRenderer.materials.Length <= 1)
            {
                SLogger.LogError($"Array index is out of range. Materials Length: {ModelRenderer.materials.Length}; Sheep mob Id: {Mob.Id}");
                return;
            }

            ModelRenderer.materials[1].color = _woolColor[_sheepMob.IndexTint] * color;
        }

        /// <summary>
        /// Applies only the fields the message marks as specified, so a partial update keeps the
        /// previous tint or sheared state.
        /// </summary>
        public override void UpdateEntityInfo(pMapEntity mapEntity)
        {
            base.UpdateEntityInfo(mapEntity);

            if (mapEntity.colorSpecified)
            {
                _sheepMob.IndexTint = mapEntity.color;
            }

            if (mapEntity.is_shearedSpecified)
            {
                WoolEnabled = !mapEntity.is_sheared;
            }

            // The index is checked only while wool is shown. A negative or too-large value is
            // logged, reported and reset to 0, so later colouring can index the table.
            if (!WoolEnabled)
            {
                return;
            }

            if (_sheepMob.IndexTint < 0 || _sheepMob.IndexTint >= _woolColor.Length)
            {
                SLogger.LogError($"Incorrect mapEntity.color: {_sheepMob.IndexTint}; Sheep mob Id: {mapEntity.entity_id}");
                ProblemReportSender.SendReportAProblem("Incorrect initialize Sheep mob.");
                _sheepMob.IndexTint = 0;
            }
        }

        public override void VisualizeDamage(Color color)
        {
            if (_woolTweenColor != null && _woolTweenColor.IsPlaying())
            {
                return;
            }

            // Flashes the wool to red over 0.25 s, then tweens back to the table colour times the
            // damage tint over another 0.25 s. The second tween is stored too, so the IsPlaying
            // check covers both halves.
            _woolTweenColor = DOTween.To(() => _woolRenderer.material.color, value => _woolRenderer.material.color = value, Color.red, 0.25f).OnComplete(() => _woolTweenColor = DOTween.To(() => _woolRenderer.material.color, value => _woolRenderer.material.color = value, _woolColor[_sheepMob.IndexTint] * color, 0.25f));
            base.VisualizeDamage(color);
        }

        public override void SetHighlight(bool state, float size)
        {
            base.SetHighlight(state, size);
            _woolRenderer.material.shader = state ? OutlineShader : DefaultShader;
            if (state && _woolRenderer.material.HasProperty(OutlineWidth))
            {
                _woolRenderer.material.SetFloat(OutlineWidth, size);
            }
        }

        public override IList<IReleasable> Release()
        {
            // Stops the flash so it no longer writes to the material after release.
            _woolTweenColor?.Kill();
            return base.Release();
        }
    }
}
