/*
 * Lays out pooled status effect icons under the view's item transform and makes them blink as they
 * near expiry. UpdateStatusEffects builds the whole set again and repositions it, which also sets
 * the widget's bottom anchor and AnchorItem. A tick subscription with argument 20 drives the blink
 * check; the constructor takes it and Release drops it.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Model.StatusEffects;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory;
using Planet.View.Game.HUD.StatusEffects;
using Planet.View.Shared.StatusEffectItem;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.StatusEffects
{
    internal class StatusEffectsController : WidgetController, IStatusEffectsController
    {
        private readonly IPoolableFactory<IStatusEffectItem> _statusEffectItemFactory;
        private readonly IToolsService _toolsService;
        private readonly IStatusEffectsView _view;
        private readonly List<IStatusEffectItem> _items = new List<IStatusEffectItem>();
        /// <summary>
        /// Bottom anchor offset: -41 while no icon has moved the layout cursors, -82 once any has.
        /// SetParent reuses the latest value.
        /// </summary>
        private int _bottomAnchorAbsolute = -41;

        public StatusEffectsController(IStatusEffectsView view, IPoolableFactory<IStatusEffectItem> statusEffectItemFactory, IToolsService toolsService)
            : base(view)
        {
            _view = view;
            _statusEffectItemFactory = statusEffectItemFactory;
            _toolsService = toolsService;
            _toolsService.TimeController.SubscribeToTicksCustom(UpdateStatusEffect, 20);
        }

        public IStatusEffectItem AnchorItem { get; private set; }

        public override IList<IReleasable> Release()
        {
            _toolsService.TimeController.UnsubscribeFromTicksCustom(UpdateStatusEffect, 20);
            var items = base.Release();
            items.Add(_statusEffectItemFactory);
            return items;
        }

        public void SetParent(Transform parent)
        {
            SetAnchor(new AnchorAdvanced(parent, new[] { -44, -2, _bottomAnchorAbsolute, -2 }, NGUIExtensions.AnchorRelative.BottomRight));
        }

        /// <summary>
        /// Every pooled item is returned and the list is built again from scratch, so the icons
        /// always match the passed list in order.
        /// </summary>
        public void UpdateStatusEffects(List<StatusEffect> statusEffectsList)
        {
            _statusEffectItemFactory.PutAll();
            _items.Clear();
            for (var i = 0; i < statusEffectsList.Count; i++)
            {
                var item = _statusEffectItemFactory.Create();
                item.Initialize(_view.ItemsTransform, statusEffectsList[i]);
                _items.Add(item);
                _items[i].Update(statusEffectsList[i]);
            }
            Reposition();
        }

        private void Reposition()
        {
            // x advances the row of positive effects and y the row of negative ones, which sits
            // one icon height plus 2 lower; both rows grow to the left. Positive icons 20 wide
            // land at x 0 and -22, leaving x at -44.
            var x = 0;
            var y = 0;
            for (var i = 0; i < _items.Count; i++)
            {
                var width = _items[i].Width;
                if (_items[i].Model.Positive)
                {
                    _items[i].SetLocalPosition(new Vector3(x, 0));
                    x -= width + 2;
                }
                else
                {
                    _items[i].SetLocalPosition(new Vector3(y, -(_items[i].Height + 2), 0));
                    y -= width + 2;
                }
            }

            // Both cursors still at zero means nothing was laid out, so -41 is kept; otherwise -82
            // is used. The value is stored for the next SetParent.
            _view.Widget.bottomAnchor.absolute = _bottomAnchorAbsolute = y == 0 && x == 0 ? -41 : -82;

            // Sorted by local x ascending, so the leftmost negative effect wins, then the leftmost
            // positive one; with no items AnchorItem becomes null.
            var orderedEnumerable = _items.OrderBy(i => i.Obj.Transform.LocalPosition.x);
            var findChild = orderedEnumerable.FirstOrDefault(i => !i.Model.Positive);
            if (findChild == null)
            {
                findChild = orderedEnumerable.FirstOrDefault(i => i.Model.Positive);
            }
            AnchorItem = findChild;
        }

        private void UpdateStatusEffect()
        {
            if (!_view.IsShown)
            {
                return;
            }
            for (var i = 0; i < _items.Count; i++)
            {
                // Blinks once fewer than 200 ticks remain: a start of 1000 with 500 ticks, checked
                // at 1350, leaves 150, so the item blinks.
                if (_items[i].Model.StartActivateTime + _items[i].Model.TicksLeft - _toolsService.TimeController.Ticks < 200)
                {
                    _items[i].StartBlinking();
                }
            }
        }
    }
}
