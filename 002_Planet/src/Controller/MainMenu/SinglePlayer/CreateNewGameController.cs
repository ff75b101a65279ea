/*
 * Drives the new-world window. Show fills a difficulty dropdown and a biome dropdown with pooled
 * items, sets the view's labels and shows it. When the view closes, Closed forwards the game type,
 * chosen difficulty label, chosen biome label, world name, biome size and river size. The labels
 * are localized strings, so the receiver has to match them back against localized enum names.
 * Reset only resets the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Scripts.Enums;
using Planet.Service.Singleplayer.Difficulty;
using Planet.View;
using Planet.View.Factory;
using Planet.View.MainMenu.SinglePlayer;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.Tools;
using UnityEngine;

namespace Planet.Controller.MainMenu.SinglePlayer
{
    public class CreateNewGameController : InteractableViewController, ICreateNewGameController
    {
        /// <summary>
        /// Largest world name length the view accepts.
        /// </summary>
        private const int MaxChars = 16;

        public event Action<GameType, string, string, string, int, int> Closed;

        private readonly IPoolableFactory<IStringDropDownItem> _dropDownItemFactory;
        private readonly ICreateNewGameView _view;

        public CreateNewGameController(
            IViewStack viewStack,
            IAdsToolsController adsToolsController,
            ICreateNewGameView view,
            IPoolableFactory<IStringDropDownItem> dropDownItemFactory) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _view.Closed += ViewOnClosed;
            _dropDownItemFactory = dropDownItemFactory;
        }

        public void Reset()
        {
            _view.Reset();
        }

        public void Show(GameType gameType)
        {
            List<IDropDownItem<string>> dropDownItems = new List<IDropDownItem<string>>();
            List<IDropDownItem<string>> biomeDropDown = new List<IDropDownItem<string>>();
            // Returns every item from the previous Show to the pool first, so repeated opens reuse
            // items instead of creating more.
            _dropDownItemFactory.PutAll();

            // One entry per DifficultyType in enum value order; its text and its value are both
            // the localized name.
            foreach (DifficultyType difficultyType in Enum.GetValues(typeof(DifficultyType)))
            {
                IStringDropDownItem item = _dropDownItemFactory.Create();
                string localized = difficultyType.ToLocalizedString();
                item.Initialize(_view.DropDownTransform, localized, localized, null);
                dropDownItems.Add(item);
            }

            var biomeItem = _dropDownItemFactory.Create();
            // The first biome entry means all biomes; its text is no biome's label, and the
            // caller relies on that.
            string randomBiome = LanguageWrapper.Get("All", "Biomes");
            biomeItem.Initialize(_view.DropDownBiomeTransform, randomBiome, randomBiome, null);
            biomeDropDown.Add(biomeItem);

            // Sorted by the enum identifier, not by the localized label, so in other languages the
            // shown order need not be alphabetical.
            foreach (BiomeType biomeType in Enum.GetValues(typeof(BiomeType)).Cast<BiomeType>().OrderBy(t => t.ToString()))
            {
                IStringDropDownItem item = _dropDownItemFactory.Create();
                string localized = biomeType.ToLocalizedString();
                item.Initialize(_view.DropDownBiomeTransform, localized, localized, null);
                biomeDropDown.Add(item);
            }

            _view.Initialize(dropDownItems, biomeDropDown, gameType);
            _view.SetParameters(LangResources.SinglePlayer.NewWorld, string.Empty, LangResources.Messages.WorldName, LangResources.SinglePlayer.Create, LangResources.Windows.Cancel, MaxChars, true, false);

            ShowView();
        }

        private void ViewOnClosed(GameType gameType, string value, string biomeValue, string worldName, int biomeSize, int riverSize)
        {
            if (Closed != null)
            {
                // A field still holding the placeholder text is sent as an empty name, which the
                // receiver treats as no name.
                Closed(gameType, value, biomeValue, worldName == LangResources.Messages.WorldName ? string.Empty : worldName, biomeSize, riverSize);
            }
        }
    }
}
