/*
 * Presents one saved world as a pooled list card. Initialize fills in the name, date, mode,
 * difficulty and screenshot. Each of the three buttons reports a SavedGameListItemActionType,
 * together with the card itself, through Clicked. Clearing Clicked when the card returns to the
 * pool keeps a reused card from calling the listeners of its previous use. GetLabels gives the
 * base class this card's labels along with its own.
 */
namespace Planet.View.MainMenu.Singleplayer.SavedGameListItem
{
    using System;
    using System.Collections.Generic;
    using Enums;
    using Planet.Enums;
    using Planet.Enums.View;
    using Game.Shared.ListItem;
    using Service.Localization;
    using Tools;
    using Tools.FileProcessing;
    using Tools.NGUIExtensions;
    using Tools.Pool;
    using UnityEngine;
    using Zenjector;
    using Zenjector.Impl;
    using Zenjector.Interface;
    using Zenjector.Module;

    internal class SavedGameListItem : ListItem, ISavedGameListItem
    {
        public SavedGameListItem([Resource("Prefabs/View/MainMenu/SinglePlayer/SavedGameListItem")] TestableGameObject obj, [Resource("Fonts/TTF/Arial")] Font unityFont, [Resource("Fonts/MolotFont")] UIFont nguiFont, ILocalizationService localizationService)
            : base(obj, unityFont, nguiFont, localizationService)
        {
            _deleteButton.Clicked += DeleteButtonOnClicked;
            _uploadOnlineButton.Clicked += UploadOnlineButtonOnClicked;
            _button.Clicked += ButtonOnClicked;
        }

        public event Action<SavedGameListItemActionType, IListItem> Clicked;

        [Specify]
        private UIButtonAdv _button;

        [Specify("DateLabel")]
        private UILabel _dateLabel;
        
        [Specify("DeleteButton")]
        private UIButtonAdv _deleteButton;

        [Specify("DifficultyLabel")]
        private UILabel _difficultyLabel;
        
        [Specify("GameTypeLabel")]
        private UILabel _gameTypeLabel;

        [Specify("ScreenshotTexture")]
        private UITexture _screenshotTexture;

        [Specify("UploadOnlineButton")]
        private UIButtonAdv _uploadOnlineButton;

        [Specify("Background")]
        protected override UIWidget Background { get; set; }

        public override void OnPutToPool()
        {
            // Every subscriber is dropped before the base pooling runs, so the next owner starts
            // with no handlers.
            Clicked = null;
            base.OnPutToPool();
        }

        public void Initialize(ITransform parent, string name, ISavedGame savedGame, UIScrollView uiScrollView, Texture2D screenshot)
        {
            // The game name becomes the item's text, and the saved game becomes its model.
            base.Initialize(parent, name, savedGame.GameName, savedGame, FontType.NGUI, uiScrollView, int.MinValue);
            // The date is shown day first, on a 12-hour clock with the current culture's AM/PM
            // designator.
            _dateLabel.text = savedGame.DateTime.ToString("dd/MM/yyyy hh:mm tt");
            // The upload button is hidden on every Initialize, so a freshly initialized card
            // offers no upload click.
            _uploadOnlineButton.gameObject.SetActive(false);
            _gameTypeLabel.text = savedGame.GameType == GameType.SingleplayerSurvival ? LangResources.Common.SingleplayerSurvivalMode : LangResources.Common.SingleplayerCreativeMode;
            _deleteButton.Label.text = LangResources.Common.Delete;
            _uploadOnlineButton.Label.text = LangResources.SinglePlayer.UploadOnline;
            // A difficulty value of 0 shows Normal; any other value shows Peaceful.
            _difficultyLabel.text = (int)savedGame.Difficulty == 0 ? LangResources.SinglePlayer.Normal : LangResources.SinglePlayer.Peaceful;
            // Creative worlds hide the difficulty label and every other world shows it, so a
            // pooled card that once showed a creative world shows it again.
            if (savedGame.GameType == GameType.SingleplayerCreative)
            {
                _difficultyLabel.gameObject.SetActive(false);
            }
            else
            {
                _difficultyLabel.gameObject.SetActive(true);
            }

            // The screenshot is set on every Initialize, so a pooled card shows whatever texture
            // is passed now rather than the previous world's.
            _screenshotTexture.mainTexture = screenshot;
        }

        private void ButtonOnClicked()
        {
            // A click on the card's main button means Play.
            OnClicked(SavedGameListItemActionType.Play, this);
        }
        
        private void DeleteButtonOnClicked()
        {
            OnClicked(SavedGameListItemActionType.Delete, this);
        }

        private void UploadOnlineButtonOnClicked()
        {
            OnClicked(SavedGameListItemActionType.UploadOnline, this);
        }

        protected override IEnumerable<UILabel> GetLabels()
        {
            // The card's own labels come first, then the base class labels.
            yield return _gameTypeLabel;
            yield return _dateLabel;
            yield return _deleteButton.Label;
            yield return _uploadOnlineButton.Label;
            yield return _difficultyLabel;
            foreach (UILabel listItemLabel in base.GetLabels())
            {
                yield return listItemLabel;
            }
        }

        private void OnClicked(SavedGameListItemActionType actionType, IListItem arg2)
        {
            Clicked?.Invoke(actionType, arg2);
        }
    }
}
