/*
 * Runs the single-player saved-game screen for one game type. ShowView(GameType) records the type,
 * and ShowView(bool) rebuilds the pooled list of saves of that type, loading screenshots into a
 * texture cache keyed by file path. The create button opens the new-game window; its result is
 * checked (non-empty, ASCII, allowed characters), the biome label is mapped back to a biome value,
 * chunk settings are set, and either play starts or an overwrite dialog asks first. List items
 * start play or ask before deleting. Starting a game closes the view and raises Closed with
 * Positive; Escape raises Negative.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Scripts.Enums;
using Planet.Service.ModalWindowsService;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent;
using Planet.View;
using Planet.View.Enums;
using Planet.View.Factory;
using Planet.View.MainMenu.Singleplayer.SavedGameListItem;
using Planet.View.Game.Shared.ListItem;
using Planet.View.MainMenu.SinglePlayer;
using Planet.Service.Singleplayer.Difficulty;
using Planet.Tools.FileProcessing;
using UnityEngine;
using Zenjector.Impl;

namespace Planet.Controller.MainMenu.SinglePlayer
{
    public class SingleplayerController : InteractableViewController, ISingleplayerController
    {
        public event Action<WindowButtonType, Enums.GameType> Closed;

        /// <summary>
        /// One texture per screenshot path; entries persist across listings so an image is read
        /// once, and an entry is dropped when its save is played.
        /// </summary>
        protected readonly Dictionary<string, Texture2D> MapScreenshotCache = new Dictionary<string, Texture2D>();

        protected INbtFileService NbtFileService;

        protected IPoolableFactory<ISavedGameListItem> SavedGamePoolableFactory;

        private readonly ICreateNewGameController _createNewGameController;
        private readonly IGameDifficulty _gameDifficulty;
        private readonly IChunkProviderSettings _chunkProviderSettings;
        private readonly ISingleplayerView _view;
        private readonly IWindowsService _windowsService;

        /// <summary>
        /// Game type from the new-game window, kept because the overwrite dialog answer starts play
        /// later.
        /// </summary>
        private GameType _createdGameType;
        /// <summary>
        /// Filter for the list, set by ShowView(GameType) before the list is built.
        /// </summary>
        private GameType _gameType;
        private List<ISavedGameListItem> _list;

        public SingleplayerController(IViewStack viewStack,
                                      IAdsToolsController adsToolsController,
                                      ISingleplayerView view,
                                      INbtFileService nbtFileService,
                                      IPoolableFactory<ISavedGameListItem> savedGamePoolableFactory,
                                      IWindowsService windowsService,
                                      ICreateNewGameController createNewGameController,
                                      IGameDifficulty gameDifficulty,
                                      IChunkProviderSettings chunkProviderSettings) : base(viewStack, adsToolsController, view)
        {
            _view = view;
            _windowsService = windowsService;
            _createNewGameController = createNewGameController;
            _gameDifficulty = gameDifficulty;
            _chunkProviderSettings = chunkProviderSettings;
            NbtFileService = nbtFileService;
            SavedGamePoolableFactory = savedGamePoolableFactory;

            _view.CreateButtonClicked += ViewOnCreateButtonClicked;
        }

        public override void ShowView(bool back)
        {
            base.ShowView(back);

            // Returns the previous listing's items to the pool before new ones are created.
            SavedGamePoolableFactory.PutAll();

            var savedGames = NbtFileService.GetSavedGames();
            UnityTransform transform = new UnityTransform(_view.ScrollView.gameObject);
            int count = 0;
            _list = new List<ISavedGameListItem>(savedGames.Count);
            foreach (ISavedGame savedGame in savedGames)
            {
                if (savedGame.GameType == _gameType)
                {
                    var item = SavedGamePoolableFactory.Create();
                    Texture2D map = null;

                    // Reads the file only when it exists and no cached texture is found; a cache
                    // hit fills map from TryGetValue, and a missing file leaves map null.
                    if (savedGame.Screenshot.Exists && !MapScreenshotCache.TryGetValue(savedGame.Screenshot.FullName, out map))
                    {
                        // LoadImage replaces this empty texture's size and contents with the
                        // decoded image.
                        map = new Texture2D(0, 0, TextureFormat.ARGB32, false);
                        byte[] data = null;
                        // A read error is swallowed and data stays null; the texture is cached
                        // either way, so the file is not read again until its entry is removed.
                        try
                        {
                            data = File.ReadAllBytes(savedGame.Screenshot.FullName);
                        }
                        catch (Exception)
                        {
                            //nothing
                        }
                        map.LoadImage(data);
                        MapScreenshotCache.Add(savedGame.Screenshot.FullName, map);
                    }

                    // The key is the running count zero-padded to five digits, so the third
                    // matching save gets "00002".
                    item.Initialize(transform, $"{count++:00000}", savedGame, _view.ScrollView, map);
                    item.Clicked += ListItemOnClicked;
                    _list.Add(item);
                }
            }

            _view.Initialize(_list);
        }

        public override IList<Zenjector.Interface.IReleasable> Release()
        {
            _view.CreateButtonClicked -= ViewOnCreateButtonClicked;

            IList<Zenjector.Interface.IReleasable> releasables = base.Release();
            // The pool and view join what the base returns, and the pool field is nulled so this
            // controller stops using it.
            releasables.Add(SavedGamePoolableFactory);
            releasables.Add(_view);
            SavedGamePoolableFactory = null;
            return releasables;
        }

        public void ShowView(GameType gameType)
        {
            _gameType = gameType;
            ShowView();
        }

        private void CreateNewGameControllerOnClosed(GameType gameType, string value, string biomeValue, string worldName, int biomeSize, int riverSize)
        {
            // The handler unsubscribes at once; each retry path subscribes again through
            // ViewOnCreateButtonClicked.
            _createdGameType = gameType;
            _createNewGameController.Closed -= CreateNewGameControllerOnClosed;

            // Trimming turns an all-space name into an empty one, which gets the empty-name
            // message.
            worldName = worldName.Trim();

            if (string.IsNullOrEmpty(worldName))
            {
                // Dismissing the message reopens the new-game window through
                // NotAllowedNewWorldNameMessageWindowOnClosed so the user can try again.
                _windowsService.MessageWindowController.Closed += NotAllowedNewWorldNameMessageWindowOnClosed;
                _windowsService.MessageWindowController.ShowEmptyWorldName();
                return;
            }

            if (!Tools.Tools.IsASCIIString(worldName))
            {
                _windowsService.MessageWindowController.Closed += NotAllowedNewWorldNameMessageWindowOnClosed;
                _windowsService.MessageWindowController.ShowEnglishOnlyCharacters();
                return;
            }

            if (!Tools.Tools.IsAllowedName(worldName))
            {
                _windowsService.MessageWindowController.Closed += NotAllowedNewWorldNameMessageWindowOnClosed;
                _windowsService.MessageWindowController.ShowContainsSpecialCharacters();
                return;
            }

            // -1 means no biome override; it is kept when the "All" entry, which is no biome's
            // label, is chosen. The list shows each biome's localized label, so it is matched back
            // the same way.
            int chunkBiomeOverride = -1;
            // The loop does not stop at a match, so if two biomes shared a label the later one in
            // enum order would win.
            foreach (BiomeType chosenBiomeType in Enum.GetValues(typeof(BiomeType)))
            {
                if (chosenBiomeType.ToLocalizedString() == biomeValue)
                {
                    chunkBiomeOverride = (int) chosenBiomeType;
                }
            }

            // Chunk settings are set before the save exists check, so they are already in place
            // whichever way the overwrite question is answered.
            _chunkProviderSettings.Initialize(chunkBiomeOverride, biomeSize, 63, riverSize);

            // Any difficulty label other than Normal maps to Peaceful.
            ISavedGame game = NbtFileService.CreateSavedGame(worldName, _createdGameType, value == LangResources.SinglePlayer.Normal ? DifficultyType.Normal : DifficultyType.Peaceful);
            // If the save reports it already exists, the user is asked before it is replaced;
            // otherwise difficulty is set and play starts at once.
            if (game.Exists)
            {
                // The handler removes itself when it runs, so it stays off later uses of that dialog.
                DifficultyType difficulty = value == LangResources.SinglePlayer.Normal ? DifficultyType.Normal : DifficultyType.Peaceful;
                Action<WindowButtonType> overwriteDialogOnClosed = null;
                overwriteDialogOnClosed = t =>
                {
                    _windowsService.DialogWindowController.Closed -= overwriteDialogOnClosed;
                    if (t == WindowButtonType.Positive)
                    {
                        // Difficulty is set only on confirm; a Negative answer reopens the
                        // new-game window instead.
                        _gameDifficulty.SetCurrentDifficultyType(difficulty);
                    }
                    OverwriteRoomDialogWindowControllerOnClosed(t, game);
                };
                _windowsService.DialogWindowController.Closed += overwriteDialogOnClosed;
                _windowsService.DialogWindowController.ShowOverwriteSavedGameDialog(worldName);
            }
            else
            {
                _gameDifficulty.SetCurrentDifficultyType(value == LangResources.SinglePlayer.Normal ? DifficultyType.Normal : DifficultyType.Peaceful);
                Play(_createdGameType);
                // Clears the new-game window after play starts so its next opening begins blank.
                _createNewGameController.Reset();
            }
        }

        private void ListItemOnClicked(SavedGameListItemActionType actionType, IListItem listItem)
        {
            ISavedGame game = listItem.GetValue<ISavedGame>();
            switch (actionType)
            {
                case SavedGameListItemActionType.Play:
                    NbtFileService.LoadSavedGame(game);
                    // Dropping the cache entry makes the next listing read this screenshot from
                    // disk again.
                    MapScreenshotCache.Remove(listItem.GetValue<ISavedGame>().Screenshot.FullName);
                    Play(game.GameType);
                    break;
                case SavedGameListItemActionType.Delete:
                    _windowsService.DialogWindowController.ShowDeleteSavedGameDialog();
                    Action<WindowButtonType> deleteDialogOnClosed = null;
                    // Removes itself on the first close, so each Delete click handles exactly one
                    // answer.
                    deleteDialogOnClosed = t =>
                    {
                        _windowsService.DialogWindowController.Closed -= deleteDialogOnClosed;
                        DeleteSavedGameDialogWindowControllerOnClosed(t, (ISavedGameListItem) listItem);
                    };
                    _windowsService.DialogWindowController.Closed += deleteDialogOnClosed;
                    break;
                // UploadOnline does nothing here.
                case SavedGameListItemActionType.UploadOnline:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(actionType), actionType, null);
            }
        }

        private void NotAllowedNewWorldNameMessageWindowOnClosed()
        {
            // Unsubscribes first because the message window is shared by the other name checks,
            // then reopens the new-game window.
            _windowsService.MessageWindowController.Closed -= NotAllowedNewWorldNameMessageWindowOnClosed;
            ViewOnCreateButtonClicked();
        }

        private void ViewOnCreateButtonClicked()
        {
            // Subscribes before showing; CreateNewGameControllerOnClosed removes it, so one
            // subscription exists per opening.
            _createNewGameController.Closed += CreateNewGameControllerOnClosed;
            _createNewGameController.Show(_gameType);
        }

        protected override void OnEscapePressed()
        {
            base.OnEscapePressed();
            OnClosed(WindowButtonType.Negative, _gameType);
        }

        private void DeleteSavedGameDialogWindowControllerOnClosed(WindowButtonType windowButtonType, ISavedGameListItem listItem)
        {
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                {
                    // Deletes the save, drops its item from the list, returns the item to the pool
                    // and redraws the view with the shorter list.
                    listItem.GetValue<ISavedGame>().Delete();
                    _list.Remove(listItem);
                    SavedGamePoolableFactory.Put(listItem);
                    _view.Initialize(_list);
                    break;
                }
                case WindowButtonType.Negative:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
            }
        }

        private void OnClosed(WindowButtonType buttonType, Enums.GameType gameType)
        {
            Closed?.Invoke(buttonType, gameType);
        }

        private void OverwriteRoomDialogWindowControllerOnClosed(WindowButtonType windowButtonType, ISavedGame savedGame)
        {
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    // Deletes the save CreateSavedGame returned, then plays with the type from the
                    // new-game window.
                    savedGame.Delete();
                    Play(_createdGameType);
                    break;
                case WindowButtonType.Negative:
                    ViewOnCreateButtonClicked();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(windowButtonType), windowButtonType, null);
            }
        }

        private void Play(Enums.GameType gameType)
        {
            // Closes before raising Closed, so subscribers run with this screen already closed.
            Close(false);
            OnClosed(WindowButtonType.Positive, gameType);
        }
    }
}
