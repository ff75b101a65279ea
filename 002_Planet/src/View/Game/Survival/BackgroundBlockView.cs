using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Game.Survival
{
    /// <summary>
    /// Covers the screen with the texture of the block the player's head is stuck in.
    /// </summary>
    internal class BackgroundBlockView : TestableComponent, IBackgroundBlockView
    {
        [Specify]
        private UITexture _texture;

        public BackgroundBlockView([Resource("Prefabs/View/Game/Survival/BackgroundBlock", ScenePath = "UIRoot/Game")] TestableGameObject obj,
            IUIRootInheritor rootInheritor, IAtlasResources atlasResources) : base(obj)
        {
            _texture.SetAnchor(rootInheritor.Transform);
            // The block faces come from the opaque blocks atlas.
            _texture.material = atlasResources.GetMaterialByAtlasType(AtlasType.Opaque);
            Obj.SetActive(false);
        }

        public void Hide()
        {
            Obj.SetActive(false);
        }

        /// <summary>
        /// blockFace is the face's rectangle in the atlas.
        /// </summary>
        public void Show(Rect blockFace)
        {
            _texture.uvRect = blockFace;
            Obj.SetActive(true);
        }

        public IList<IReleasable> Release()
        {
            Obj.Destroy();
            return null;
        }
    }
}
