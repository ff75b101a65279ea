/*
 * Scrollable recipe list clipped by an NGUI panel, with a scroll bar kept beside it. The clip
 * region stores the list's center in x and y and its size in z and w. The Scale and Center setters
 * rewrite those parts and move the items and scroll bar to match. Initialize sets size, then
 * center, then position.
 */
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.Tools.NGUIExtensions;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using TestableComponentExtensions = Planet.Tools.Extensions.TestableComponentExtensions;

namespace Planet.View.Game.Toolbox.CraftWindow.Components
{
    public class CraftRecipesList : TestableComponent
    {
        [Specify("Items")] private Transform _items;


        [Specify("Items")] private UIPanel _panel;

        [Specify("ScrollBar")] private UIScrollBar _scrollBar;

        [Specify("Items")] private UIScrollView _uiScrollView;

        public CraftRecipesList(TestableGameObject obj) : base(obj)
        {
        }

        public Vector2 Center
        {
            get { return new Vector2(_panel.baseClipRegion.x, _panel.baseClipRegion.y); }
            set
            {
                _panel.baseClipRegion = new Vector4(value.x, value.y,
                    _panel.baseClipRegion.z, _panel.baseClipRegion.w);
                // Needs at least one child under the items container; half of the first child's
                // sprite height offsets both the items and the scroll bar.
                var spacingByClip = _items.GetChild(0).GetComponent<UISprite>().height*0.5f;
                _items.localPosition = new Vector3(_items.transform.localPosition.x, -value.y - spacingByClip);
                // The scroll bar sits BigMargin right of the list width, at the items' height plus
                // the same offset, which is -value.y.
                _scrollBar.cachedTransform.localPosition = new Vector2(
                                                               _items.localPosition.x + Planet.Tools.Tools.BigMargin +
                                                               Scale.X,
                                                               _items.transform.localPosition.y +
                                                               spacingByClip);
            }
        }

        public ITransform Items => new UnityTransform(_items.gameObject);

        public Vector2i Scale
        {
            // Z of the Vector2i holds the height, taken from the clip region's w.
            get { return new Vector2i((int) _panel.baseClipRegion.z, (int) _panel.baseClipRegion.w); }
            set
            {
                _panel.baseClipRegion = new Vector4(_panel.baseClipRegion.x, _panel.baseClipRegion.y,
                    value.X, value.Z);

                _scrollBar.backgroundWidget.SetVector2Scale(new Vector2(_scrollBar.backgroundWidget.width, value.Z));
                _scrollBar.foregroundWidget.SetVector2Scale(new Vector2(_scrollBar.foregroundWidget.width, value.Z));
            }
        }

        public Vector2 ScrollBarScale => _scrollBar.foregroundWidget.GetVector2Scale(false);

        public UIScrollView UIScrollView => _uiScrollView;

        public void Initialize(Vector2i freeSpaceForList, Vector3 craftButtonTopRightCorner)
        {
            // Scale must come first because the Center setter reads Scale.X; a 300 by 400 space
            // gives a center of (150, -200).
            Scale = freeSpaceForList;
            Center = new Vector2(Scale.X*0.5f, -Scale.Z*0.5f);


            // Places the list SmallMargin right of the craft button's top-right corner, half the
            // list height below it.
            this.SetLocalPosition(
                new Vector2(craftButtonTopRightCorner.x + Planet.Tools.Tools.SmallMargin,
                    craftButtonTopRightCorner.y - Scale.Z*0.5f));
        }

        public void ResetDraggablePanel()
        {
            _uiScrollView.ResetPosition();
            _uiScrollView.StopScroll();
        }
    }
}
