/*
 * Runs the chat language filter window, which shows an All item plus one selectable item per
 * language whose country code differs from Unknown's, all taken from a pooled factory. ShowView
 * rebuilds the selections from the saved list of deselected codes. Clicks toggle items and keep
 * All consistent with the rest. Close saves the deselected codes only when the window ended with
 * the positive button. Any other way of leaving discards the edits, because the next ShowView
 * reloads the selections from options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Shared.AdsTools;
using Planet.Service.Options;
using Planet.Tools.Extensions;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Game.Windows.FilterChatWindow;
using Planet.View.Shared.DropDown.DropDownItem;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD.FilterChatWindow
{
    internal class FilterChatWindowController : OffsettableViewController, IFilterChatWindowController
    {
        private readonly IFilterChatItem _allItem;
        private readonly IPoolableFactory<IFilterChatItem> _dropDownItemFactory;
        private readonly IOptionsService _optionsService;
        private readonly IFilterChatWindowView _view;
        
        public FilterChatWindowController(IViewStack viewStack, IAdsToolsController adsToolsController, IFilterChatWindowView view, IPoolableFactory<IFilterChatItem> dropDownItemFactory, IOptionsService optionsService) :
            base(viewStack, adsToolsController, view)
        {
            _view = view;
            _optionsService = optionsService;
            _dropDownItemFactory = dropDownItemFactory;
            
            // The All item uses Unknown as its model and is excluded when selections are saved.
            _allItem = CreateItem(SystemLanguage.Unknown, "All", "ALL");
            foreach(SystemLanguage item in Enum.GetValues(typeof(SystemLanguage)))
            {
                var countryData = item.ToCountryCode();
                // Skips every language whose code equals Unknown's, including Unknown itself, so
                // no per-language item shares the All item's model code.
                if(!Equals(countryData, SystemLanguage.Unknown.ToCountryCode()))
                {
                    CreateItem(item, countryData.First, countryData.Second);
                }
            }
        }
        
        public override void ShowView(bool nonStackable)
        {
            var allSelected = true;
            foreach(var item in _dropDownItemFactory)
            {
                // The options hold codes of deselected languages, so an item is selected when its
                // code is absent. This loop also visits the All item, whose state is overwritten
                // just below.
                item.Selected = !_optionsService.Options.ChatFilterSelectedItems.Contains(item.Model.ToCountryCode().First);
                if(!item.Selected)
                {
                    allSelected = false;
                }
            }
            _allItem.Selected = allSelected;
            base.ShowView(nonStackable);
        }
        
        public override IList<IReleasable> Release()
        {
            var result = base.Release();
            result.Add(_dropDownItemFactory);
            return result;
        }
        
        public override void Close(bool forcibly = false)
        {
            if(_view.Result == Planet.Enums.View.WindowButtonType.Positive)
            {
                List<string> deselectedCountries = new List<string>();
                foreach(var item in _dropDownItemFactory)
                {
                    // Only deselected languages are stored, so an empty list brings every item
                    // back selected on the next ShowView.
                    if(!item.Selected && item != _allItem)
                    {
                        deselectedCountries.Add(item.Model.ToCountryCode().First);
                    }
                }
                
                _optionsService.SetChatFilterSelection(deselectedCountries);
            }
            
            base.Close(forcibly);
        }
        
        private IFilterChatItem CreateItem(SystemLanguage code, string name, string sprite = null)
        {
            var item = _dropDownItemFactory.Create();
            item.Initialize(_view.ItemsTransform, code, name, sprite ?? name);
            item.Selected = true;
            // The handler ignores the language argument and toggles the captured item.
            item.Clicked += language => ItemOnClicked(item);
            return item;
        }
        
        private void ItemOnClicked(IFilterChatItem item)
        {
            item.Selected = !item.Selected;
            if(item == _allItem)
            {
                // This also sets the All item itself, which already holds the new state.
                foreach(var it in _dropDownItemFactory)
                {
                    it.Selected = item.Selected;
                }
            }
            else
            {
                // All is selected exactly when no other item is deselected. With everything on,
                // unchecking one language finds that language here and clears All; checking it
                // again finds nothing and sets All back.
                _allItem.Selected = _dropDownItemFactory.FirstOrDefault(r => !r.Selected && r != _allItem) == null;
            }
        }
    }
}
