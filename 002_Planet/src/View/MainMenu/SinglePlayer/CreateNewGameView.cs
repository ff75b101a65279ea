/*
 * Runs the new-world dialog: a difficulty drop-down, a biome drop-down, two stepped sliders for
 * biome and river size, and a world-name input. Each control writes its choice into a field. When
 * the dialog closes with the positive button, those fields are raised together through Closed and
 * the window closes; any other result calls Reset instead. The chosen biome survives a positive
 * close, so the next Initialize selects it again, while Reset forgets it. Initialize must run
 * before each showing because it rebuilds both drop-downs and reshapes the background for the game
 * type.
 */
namespace Planet.View.MainMenu.SinglePlayer
{
    using System;
    using System.Collections.Generic;
    using Controller;
    using Planet.Enums;
    using Planet.Enums.View;
    using Options.OptionsItem;
    using Service.Localization;
    using Shared.DropDown;
    using Shared.DropDown.DropDownItem;
    using Shared.Windows.InputWindow;
    using Tools;
    using Tools.NGUIExtensions;
    using UIRootInheritor;
    using UnityEngine;
    using Zenjector;
    using Zenjector.Impl;
    using Zenjector.Interface;
    using Zenjector.Module;

    public class CreateNewGameView : InputWindowView, ICreateNewGameView
    {
        public CreateNewGameView([Resource("Prefabs/View/MainMenu/SinglePlayer/CreateNewGame", ScenePath = "UIRoot/MainMenu")] TestableGameObject obj, IDelayedStartLauncher delayedStartLauncher, IUIRootInheritor inheritor, [Resource("Fonts/TTF/Arial")] Font unityFont, [Resource("Fonts/MolotFont")] UIFont nguiFont, IUnityEventService eventService, ILocalizationService localizationService)
            : base(obj, delayedStartLauncher, inheritor, unityFont, nguiFont, eventService, localizationService)
        {
            DropDownTransform = _dropDown.ItemsTransform;
            _dropDown.Clicked += DropDownOnClicked;
            DropDownBiomeTransform = _dropDownBiome.ItemsTransform;
            _dropDownBiome.Clicked += DropDownBiomeOnClicked;
            _biomeSize.Initialize(BiomeSizeStepCount, MinBiomeSize);
            _biomeSize.Changed += BiomeSizeOnChanged;
            // The slider works on 0..1, so the default is mapped as (4 - 1) / (8 - 1) = 3/7, and
            // BiomeSizeOnChanged maps it back as value * 7 + 1. Changed is subscribed first, so if
            // SetValue raises it, the size field starts at the default.
            _biomeSize.SetValue((DefaultBiomeSize - MinBiomeSize) / (float)(BiomeSizeStepCount - MinBiomeSize));
            _riverSize.Initialize(RiverSizeStepCount, MinRiverSize);
            _riverSize.Changed += RiverSizeOnChanged;
            // Rivers use the same mapping: (2 - 1) / (5 - 1) = 0.25, and 0.25 * 4 + 1 = 2.
            _riverSize.SetValue((DefaultRiverSize - MinRiverSize) / (float)(RiverSizeStepCount - MinRiverSize));
        }

        public event Action<GameType, string, string, string, int, int> Closed;

        public ITransform DropDownBiomeTransform { get; private set; }

        public ITransform DropDownTransform { get; private set; }

        public void Initialize(List<IDropDownItem<string>> dropList, List<IDropDownItem<string>> dropListBiomes, GameType gameType)
        {
            // The difficulty choice goes back to Normal on every Initialize while the first entry
            // of dropList is shown, so dropList must not be empty.
            _selectedValue = LangResources.SinglePlayer.Normal;
            _dropDown.Initialize(dropList, UIPopupList.Position.Below);
            _dropDown.Update(dropList[0].Model, dropList[0].Model);
            _gameType = gameType;
            // Difficulty can only be changed for survival games, and creative games get the
            // shorter background.
            _dropDown.Enabled = _gameType == GameType.SingleplayerSurvival;
            _background.height = _gameType == GameType.SingleplayerCreative ? 300 : 352;
            _dropDownBiome.Initialize(dropListBiomes, UIPopupList.Position.Below);
            // Without a remembered biome, the first entry is shown, but _selectedBiomeValue stays
            // null until the player picks one, and null is what Closed then passes. dropListBiomes
            // must be non-empty on this path.
            if (string.IsNullOrEmpty(_selectedBiomeValue))
            {
                _dropDownBiome.Update(dropListBiomes[0].Model, dropListBiomes[0].Model);
            }
            else
            {
                RestoreSelectedBiomeValue(dropListBiomes);
            }
            // The game type decides the anchor offsets and relative values used for the biome
            // drop-down background.
            _dropDownBiome.Background.SetUnifiedAnchor(_dropDownBiome.Background.leftAnchor.target, _gameType == GameType.SingleplayerCreative ? new[] { 0, 0, 0, 0 } : new[] { 0, 0, -60, -5 }, _gameType == GameType.SingleplayerCreative ? new[] { 0f, 1f, 0f, 1f } : new[] { 0f, 1f, 0f, 0f });
        }

        public void Reset()
        {
            _selectedBiomeValue = null;
            _biomeSizeFade.gameObject.SetActive(false);
        }

        private void BiomeSizeOnChanged(float value)
        {
            // Converts the slider's 0..1 value back to a whole size by truncation: 0 gives 1, and
            // 1 gives 8.
            _biomeSizeValue = (int)(value * (BiomeSizeStepCount - MinBiomeSize) + MinBiomeSize);
        }

        private void DropDownBiomeOnClicked(string value)
        {
            UpdateDropDown(_dropDownBiome, value);
            _selectedBiomeValue = value;
            // The fade sprite is shown for any specific biome and hidden when the localized "All"
            // entry is chosen.
            _biomeSizeFade.gameObject.SetActive(_dropDownBiome.Value != LanguageWrapper.Get("All", "Biomes"));
        }

        private void DropDownOnClicked(string value)
        {
            UpdateDropDown(_dropDown, value);
            _selectedValue = value;
        }

        private void RiverSizeOnChanged(float value)
        {
            _riverSizeValue = (int)(value * (RiverSizeStepCount - MinRiverSize) + MinRiverSize);
        }

        protected override void OnClosed(WindowButtonType result)
        {
            if (result == WindowButtonType.Positive)
            {
                // River size is sent inverted as 5 - r + 1, so slider value 1 becomes 5, the
                // default 2 becomes 4, and 5 becomes 1. Biome size is sent as chosen.
                Closed?.Invoke(_gameType, _selectedValue, _selectedBiomeValue, _worldName.value, _biomeSizeValue, RiverSizeStepCount - _riverSizeValue + MinRiverSize);
                Close();
            }
            else
            {
                // Any result other than positive forgets the chosen biome and hides the fade, so
                // the next Initialize falls back to the first biome.
                Reset();
            }
        }

        protected override void UpdateLocalization()
        {
            // Only the two slider descriptions are set here, looked up by key in the Biomes
            // section.
            _biomeSizeDescription.text = LanguageWrapper.Get("BiomeSize", "Biomes");
            _riverSizeDescription.text = LanguageWrapper.Get("RiverSize", "Biomes");
        }

        private void RestoreSelectedBiomeValue(List<IDropDownItem<string>> dropListBiomes)
        {
            // Models are compared by string equality, and the first match is selected. If none
            // matches, the drop-down keeps what its Initialize showed.
            foreach (IDropDownItem<string> dropDownItem in dropListBiomes)
            {
                if (dropDownItem.Model == _selectedBiomeValue)
                {
                    _dropDownBiome.Update(dropDownItem.Model, dropDownItem.Model);
                    break;
                }
            }
        }

        private void UpdateDropDown(ArrowDropDown<string> dropDown, string value)
        {
            // The value serves both as the selected value and as the shown text.
            dropDown.Update(value, value);
        }

        [Specify("Background")]
        private readonly UISprite _background;

        [Specify("BiomeSize", CreateIfMissing = true)]
        private SliderItem _biomeSize;

        [Specify("BiomeSize/Value/Description")]
        private UILabel _biomeSizeDescription;

        [Specify("BiomeSize/Fade")]
        private UISprite _biomeSizeFade;

        [Specify("DropDown", CreateIfMissing = true)]
        private ArrowDropDown<string> _dropDown;

        [Specify("DropDownBiome", CreateIfMissing = true)]
        private ArrowDropDown<string> _dropDownBiome;

        [Specify("RiverSize", CreateIfMissing = true)]
        private SliderItem _riverSize;

        [Specify("RiverSize/Value/Description")]
        private UILabel _riverSizeDescription;

        [Specify("TextInput")]
        private readonly UIInput _worldName;

        /// <summary>
        /// The step counts act as the upper ends: biome size runs from 1 to 8, and river size from
        /// 1 to 5.
        /// </summary>
        private const int BiomeSizeStepCount = 8;

        private const int DefaultBiomeSize = 4;

        private const int DefaultRiverSize = 2;

        private const int MinBiomeSize = 1;

        private const int MinRiverSize = 1;

        private const int RiverSizeStepCount = 5;

        private int _biomeSizeValue;

        private GameType _gameType;

        private int _riverSizeValue;

        private string _selectedBiomeValue;

        private string _selectedValue;
    }
}
