/*
 * A pooled map-region entry for a scrollable list. Initialize chooses the background sprite from
 * the region's template, fills in the name and "x : z" centre labels, and subscribes to the
 * button. A click raises Clicked with the stored pMapRegion. OnPutToPool removes that subscription
 * and clears listeners, so each Initialize must be matched by OnPutToPool before the item is
 * initialized again.
 */
using System;
using Zenjector;
using Zenjector.Interface;
using Zenjector.Impl;
using Planet.Tools;
using Planet.Tools.Pool;
using protocol;
using Planet.Tools.NGUIExtensions;
using Zenjector.Module;
using Planet.View.Game.Shared;

namespace Planet.View.Shared.MapRegionItem
{
    public class MapRegionItem : RuntimeInstantiatedItem, IMapRegionItem
    {
        #region --Fields--

        [Specify]
        private UISprite _background;

        [Specify]
        private UIButtonAdv _button;

        [Specify("CoordinatesLabel")]
        private UILabel _coordinatesLabel;

        [Specify("Sprite/Label")]
        private UILabel _label;

        [Specify]
        private UIDragScrollView _uiDragScrollView;

        private pMapRegion _pMapRegion;

        private const string CurrentTemplateSpriteName = "CurrentTemplate";
        private const string NotAvailableSpriteName = "NotAvailable";
        private const string UnknownSpriteName = "Unknown";

        #endregion

        #region --Constructors--

        public MapRegionItem([Resource("Prefabs/View/Shared/MapRegionItem")] TestableGameObject obj) : base(obj)
        {
        }

        #endregion

        #region --Events--

        public event Action<pMapRegion> Clicked;

        #endregion

        #region --Implementation of IMapRegionItem--

        public void Initialize(ITransform parent, string name, string text, pMapRegion pMapRegion, UIScrollView uiScrollView, bool isCurrentTemplate)

        {
            Initialize(parent, name);
            
            // The sprite is chosen in this order: the current template, then a template id of 0 or
            // less (not available), then an id with no sprite of that name in the atlas (logged,
            // unknown), and otherwise the sprite named by the id. For example, template_id 7 with
            // a "7" sprite uses "7".
            if (isCurrentTemplate)
            {
                _background.spriteName = CurrentTemplateSpriteName;
            }
            else if (pMapRegion.template_id <= 0)
            {
                _background.spriteName = NotAvailableSpriteName;
            }
            else if(_background.atlas.GetSprite(pMapRegion.template_id.ToString()) == null)
            {
                SLogger.LogWarning(SLogger.LogComponents.Teleport, () => $"Unknown Map Region: {pMapRegion.template_id}");
                _background.spriteName = UnknownSpriteName;
            }
            else
            {
                _background.spriteName = pMapRegion.template_id.ToString();
            }
      
            // The drag component is bound so that dragging the item scrolls the given list.
            _uiDragScrollView.scrollView = uiScrollView;
            _label.text = text;
            _coordinatesLabel.text = FormatCoordinates(pMapRegion.center);
            _pMapRegion = pMapRegion;
            // Each call adds another subscription, which OnPutToPool removes.
            _button.Clicked += OnClicked;
            // The chosen sprite is copied to the button's normal state so that the button keeps
            // showing the region's image.
            _button.normalSprite = _background.spriteName;
        }

        #endregion

        #region --IPoolable--

        public void OnGetFromPool()
        {
            Enabled = true;
        }

        public void OnPutToPool()
        {
            Enabled = false;
            Clicked = null;
            _button.Clicked -= OnClicked;
        }

        #endregion
        private void OnClicked()
        {
            if (Clicked != null)
            {
                Clicked(_pMapRegion);
            }
        }


        /// <summary>
        /// Uses only x and z. For example, a centre of x 12 and z -5 gives "12 : -5".
        /// </summary>
        private string FormatCoordinates(pChunkPosition center)
        {
            return $"{center.x} : {center.z}";
        }
    }
}
