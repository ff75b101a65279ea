/*
 * Maintains a row of timed status items in the HUD, at most one per MiscStatsType, taken from and
 * returned to a pooled factory. Add and Remove change the set and then re-lay the whole row. Each
 * tick of the tools service's time controller pushes the current tick count to every item. Release
 * unsubscribes from the tick and hands the factory back, after which Add and Remove can no longer
 * be used.
 */
using System.Collections.Generic;
using Planet.Enums.View;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.View.Factory;
using Planet.View.Game.MiscStats;
using Planet.View.Shared.MiscStatsItem;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.MicsStats
{
    internal class MiscStatsController : WidgetController, IMiscStatsController
    {
        /// <summary>
        /// Keying by type makes a repeated Add reuse the same item instead of creating a second
        /// one.
        /// </summary>
        private readonly Dictionary<MiscStatsType, IMiscStatsItem> _items = new Dictionary<MiscStatsType, IMiscStatsItem>(1);
        private readonly IToolsService _toolsService;
        private readonly IMiscStatsView _view;
        private IPoolableFactory<IMiscStatsItem> _miscStatsItemFactory;
        
        public MiscStatsController(IMiscStatsView view, IPoolableFactory<IMiscStatsItem> miscStatsItemFactory, IToolsService toolsService) :
            base(view)
        {
            _view = view;
            _miscStatsItemFactory = miscStatsItemFactory;
            _toolsService = toolsService;
            _toolsService.TimeController.Tick += TimeControllerOnTick;
        }
        
        public void Add(MiscStatsType type, long time)
        {
            IMiscStatsItem miscStatsItem;
            if(_items.ContainsKey(type))
            {
                miscStatsItem = _items[type];
            }
            else
            {
                miscStatsItem = _miscStatsItemFactory.Create();
                _items.Add(type, miscStatsItem);
            }
            // This runs for both new and reused items, so a repeated Add for a type replaces that
            // item's earlier start tick and time.
            miscStatsItem.Initialize(_view.ItemsTransform, type, _toolsService.TimeController.Ticks, time);
            Reposition();
        }
        
        public void Remove(MiscStatsType type)
        {
            if(!_items.ContainsKey(type))
                return;
            
            // The item goes back to the pool before its key is dropped; removing a type that is
            // absent does nothing.
            _miscStatsItemFactory.Put(_items[type]);
            _items.Remove(type);
            Reposition();
        }
        
        public override IList<IReleasable> Release()
        {
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
            var result = base.Release();
            result.Add(_miscStatsItemFactory);
            _miscStatsItemFactory = null;
            return result;
        }
        
        private void TimeControllerOnTick()
        {
            UpdateStats();
        }
        
        private void Reposition()
        {
            // Chains the items in the dictionary's enumeration order. The first item gets a null
            // neighbour, and each later item is placed to the left of the one before it, with 2 as
            // the last argument.
            IMiscStatsItem aboveItem = null;
            foreach(var miscStatsItems in _items.Values)
            {
                miscStatsItems.SetAfter(SetAfterDirection.Left, aboveItem, 2);
                aboveItem = miscStatsItems;
            }
        }
        
        private void UpdateStats()
        {
            foreach(var item in _items.Values)
            {
                item.Update(_toolsService.TimeController.Ticks);
            }
        }
    }
}
