/*
 * Shows one rented chunk as a list row with rename, renew-rent and remove buttons and a time-left
 * label. Setting RentTimeLeft decides the label text and colour and whether renaming is allowed.
 * It also greys out whichever of rename or remove is not the expected action. Button clicks raise
 * events carrying the row's IRentedChunk, and remove also passes whether the rent has expired.
 */
using System;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.RentChunk;
using Planet.Service.Localization;
using Planet.View.Game.Shared.ListItem;
using Planet.Tools;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using Zenjector.Interface;
using Planet.Tools.NGUIExtensions;

namespace Planet.View.Game.Windows.ListWindows.RentedChunksListWindow.ChunkListItem
{
    public class ChunkListItem : ListItem, IChunkListItem
    {
        [Specify("Remove")]
        private UIButtonAdv _removeButton;

        [Specify("Rename")]
        private UIButtonAdv _renameButton;

        [Specify("Rent")]
        private UIButtonAdv _rentButton;

        [Specify("Teleport/TimeLeftLabel")]
        private UILabel _timeLeftLabel;

        /// <summary>
        /// Set by RentTimeLeft: true while rent remains, false once it has expired.
        /// </summary>
        private bool _isRenameEnabled;

        public ChunkListItem(
            [Resource("Prefabs/View/Game/ChunkListItem")]
            TestableGameObject obj,
            [Resource("Fonts/TTF/Arial")]
            Font unityFont,
            [Resource("Fonts/MolotFont")]
            UIFont nguiFont,
            ILocalizationService localizationService) : base(obj, unityFont, nguiFont, localizationService)
        {
            _renameButton.Clicked += RenameButtonOnClicked;
            _rentButton.Clicked += RentButtonOnClicked;
            _removeButton.Clicked += RemoveButtonOnClicked;
            // A zero TimeSpan puts a fresh row in the expired state until a real rent time is set.
            RentTimeLeft = new TimeSpan();
            IsBonusChunkListItem = false;
        }

        public event Action<IRentedChunk, bool> ChangeTitleClicked;
        public event Action<IRentedChunk, bool> RemoveButtonClicked;

        public event Action<IRentedChunk> RenewRentClicked;
        private readonly Color _bonusChunkColor = new Color32(102, 216, 236, 255);

        [Specify("Teleport")]
        protected override UIWidget Background { get; set; }

        [Specify("Teleport")]
        protected override UIButtonAdv Button { get; set; }

        [Specify("Teleport/Label")]
        protected override UILabel Label { get; set; }

        [Specify("Teleport")]
        protected override UIDragScrollView UIDragScrollView { get; set; }

        /// <summary>
        /// Write-only: tints the row's main button for bonus chunks and sets it back to white
        /// otherwise.
        /// </summary>
        public bool IsBonusChunkListItem
        {
            set
            {
                Button.BackgroundSprite.color = value ? _bonusChunkColor : Color.white;
            }
        }

        public TimeSpan RentTimeLeft
        {
            set
            {
                // Starts from the active-rent state: rename allowed and white, remove grey. The
                // expired branch swaps these.
                _isRenameEnabled = true;
                _renameButton.BackgroundSprite.color = Color.white;
                _removeButton.BackgroundSprite.color = Color.grey;
                // Zero or negative time counts as expired.
                if (value.Ticks <= 0)
                {
                    _removeButton.BackgroundSprite.color = Color.white;
                    _renameButton.BackgroundSprite.color = Color.grey;
                    _isRenameEnabled = false;
                    _timeLeftLabel.text = LangResources.ChunkRent.RentTimeExpired;
                }
                else if (value.Days == 0 && value.Hours == 0)
                {
                    _timeLeftLabel.text = string.Format(Planet.Enums.LangResources.ChunkRent.RentTimeLessThanHour);
                }
                else
                {
                    _timeLeftLabel.text = string.Format(Planet.Enums.LangResources.ChunkRent.RentTimeManyDays, value.Days, value.Hours);
                }

                // Red when one day or less remains, including expired or negative time. For
                // example, 1 day 5 hours is red and 2 days is green.
                _timeLeftLabel.color = value.Days <= 1 ? Color.red : new Color(0.015686275f, 0.40392157f, 0.015686275f, 1f);
            }
        }

        public override void Initialize(ITransform parent, string name, string text, object value, FontType fontType,
            UIScrollView uiScrollView,
            int itemsWidth = int.MinValue)
        {
            // Both buttons get the list's scroll view so dragging on them scrolls the list instead
            // of stopping it.
            _rentButton.GetComponent<UIDragScrollView>().scrollView = _renameButton.GetComponent<UIDragScrollView>().scrollView = uiScrollView;
            base.Initialize(parent, name, text, value, fontType, uiScrollView, itemsWidth);
        }

        public override void SetWidth(int itemsWidth)
        {
            // The label area gets the row width minus the three buttons and a margin, so the
            // buttons fit beside it.
            base.SetWidth(itemsWidth - _renameButton.BackgroundSprite.width - _rentButton.BackgroundSprite.width - _removeButton.BackgroundSprite.width
                                     - Tools.Tools.BigMargin);
        }
        public override void OnPutToPool()
        {
            // Clears the bonus tint so a pooled row reused for a normal chunk does not keep it.
            IsBonusChunkListItem = false;
            base.OnPutToPool();
        }

        protected override void SetFontType(FontType type)
        {
            base.SetFontType(type);

            switch (type)
            {
                case FontType.Unity:
                    // The time-left label uses the same font kind as the rest of the row.
                    _timeLeftLabel.ambigiousFont = UnityFont;
                    break;
                case FontType.NGUI:
                    _timeLeftLabel.ambigiousFont = NGUIFont;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        private void RemoveButtonOnClicked()
        {
            // The second argument is true only when the rent has expired.
            RemoveButtonClicked?.Invoke(GetValue<IRentedChunk>(), !_isRenameEnabled);
        }
        private void RenameButtonOnClicked()
        {
            // Clicks are ignored after expiry, so the event always carries true.
            if (!_isRenameEnabled)
            {
                return;
            }

            ChangeTitleClicked?.Invoke(GetValue<IRentedChunk>(), _isRenameEnabled);
        }

        private void RentButtonOnClicked()
        {
            RenewRentClicked?.Invoke(GetValue<IRentedChunk>());
        }
    }
}
