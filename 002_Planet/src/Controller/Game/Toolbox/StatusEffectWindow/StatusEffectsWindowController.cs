/*
 * Keeps the status effects window in step with a list of effects: UpdateStatusEffects rebuilds
 * pooled list items for each effect and lays them out in a positive and a negative column, while a
 * handler on the time controller's Tick advances every effect and pushes them to the view every
 * 20th tick. The list passed in is held by reference, so later ticks act on that same list.
 * Release stops the tick handler and returns the item factory with the base releasables.
 */
using System.Collections.Generic;
using Planet.Controller.Game.Toolbox.CraftWindow;
using Planet.Controller.Shared.AdsTools;
using Planet.Model.StatusEffects;
using Planet.Controller.Game;
using Planet.Service.Tools;
using Planet.Tools.Extensions;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Game.Toolbox.StatusEffectsWindow;
using Planet.View.Game.Toolbox.StatusEffectsWindow.Components;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.Toolbox.StatusEffectWindow
{
    public class StatusEffectsWindowController : ToolboxWindowController, IStatusEffectsWindowController
    {
        private readonly IPoolableFactory<IStatusEffectsListItem> _statusEffectsListItemFactory;

        private readonly IToolsService _toolsService;
        private readonly IStatusEffectsWindowView _view;

        private List<StatusEffect> _statusEffects = new List<StatusEffect>();

        public StatusEffectsWindowController(
            IStatusEffectsWindowView view, 
            IViewStack viewStack, 
            IAdsToolsController adsToolsController,
            IPoolableFactory<IStatusEffectsListItem> statusEffectsListItemFactory, 
            IToolsService toolsService) 
            : base(view, viewStack, adsToolsController)
        {
            _view = view;
            _statusEffectsListItemFactory = statusEffectsListItemFactory;
            _toolsService = toolsService;

            _toolsService.TimeController.Tick += UpdateStatusEffectTime;
        }

        public override IList<IReleasable> Release()
        {
            _toolsService.TimeController.Tick -= UpdateStatusEffectTime;
            
            var releasables = base.Release();
            releasables.Add(_statusEffectsListItemFactory);
            return releasables;
        }

        public void UpdateStatusEffects(List<StatusEffect> statusEffectsList)
        {
            _statusEffects = statusEffectsList;
            // Pooled items go back to the factory and the view's list is emptied before new ones
            // are made, so repeated calls do not pile up items.
            _statusEffectsListItemFactory.PutAll();
            _view.Items.Clear();

            if (statusEffectsList.Count == 0)
            {
                // With no effects the window stays empty and neither the time update nor the
                // layout runs.
                return;
            }

            for (var i = 0; i < statusEffectsList.Count; i++)
            {
                var item = _statusEffectsListItemFactory.Create();
                item.Initialize(statusEffectsList[i].Positive ? _view.PositiveItems : _view.NegativeItems,
                    statusEffectsList[i]);
                _view.Items.Add(item);
            }

            // The time update runs before layout; it pushes effects to the view only if the
            // current tick count is a multiple of 20.
            UpdateStatusEffectTime();
            Reposition();
        }

        private void UpdateStatusEffectTime()
        {
            for (var i = 0; i < _statusEffects.Count; i++)
            {
                _statusEffects[i].Tick();
            }

            // Effects tick every time, but the view is redrawn only on ticks 20, 40, 60 and so on.
            if (_toolsService.TimeController.Ticks % 20 == 0)
            {
                _view.UpdateStatusEffects(_statusEffects);
            }
        }

        private void Reposition()
        {
            var positiveOffset = -1f;
            var negativeOffset = -1f;

            // Items are placed from last to first, each column going down from -1 by item height
            // plus 4: with heights of 30 the first placed item sits at -1, the next at -35, then
            // -69; x is shifted left by half that column's panel width.
            for (var i = _view.Items.Count - 1; i >= 0; i--)
            {
                var item = _view.Items[i];
                var height = item.Height;

                if (item.Model.Positive)
                {
                    _view.Items[i].SetParentTransform(_view.PositiveItems.Transform.gameObject);
                    _view.Items[i].SetLocalPosition(new Vector3(-_view.PositivePanelWidth / 2f, positiveOffset, 0f));
                    positiveOffset -= height + 4f;
                }
                else
                {
                    _view.Items[i].SetParentTransform(_view.NegativeItems.Transform.gameObject);
                    _view.Items[i].SetLocalPosition(new Vector3(-_view.NegativePanelWidth / 2f, negativeOffset, 0f));
                    negativeOffset -= height + 4f;
                }
            }
        }
    }
}
