using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Map;
using Planet.Service.Localization;
using Planet.Tools.Map;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.RentChunkView
{
    /// <summary>
    /// Map of the chunks around a centre, one button per chunk, with the player's mark. Free, own
    /// and bonus chunks are picked for rent by a tap, up to the most one rent may take; a tap on
    /// another chunk says why it can't be rented, and a long press asks to teleport there.
    /// </summary>
    internal class RentChunkWindowView : InteractableView, IRentChunkWindowView
    {
        [Specify("Background")]
        private UISprite _background;

        [Specify("Background/Map")]
        private UIWidget _map;

        [Specify("Background/Map/Buttons")]
        private GameObject _buttonsContainer;

        [Specify("Background/Map/PlayerMark")]
        private Transform _playerMark;

        [Specify("Background/RentButton")]
        private UIButtonAdv _rentButton;

        [Specify("Background/ChunkListButton")]
        private UIButtonAdv _chunkListButton;

        [Specify("Background/CloseButton")]
        private UIButtonAdv _closeButton;

        [Specify("Background/Title")]
        private UILabel _title;

        [Specify("Background/PriceLegend")]
        private UILabel _priceLegend;

        /// <summary>
        /// Pool of buttons kept across Init calls. It only grows until Release; entries past the
        /// count the last Init used are disabled, not removed.
        /// </summary>
        private readonly List<IChunkButton> _buttons = new List<IChunkButton>();
        /// <summary>
        /// Chunk position of each button. Click handling looks buttons up here without a check, so
        /// every button that can be clicked must get an entry in Init first.
        /// </summary>
        private readonly Dictionary<IChunkButton, Vector2i> _buttonPositions = new Dictionary<IChunkButton, Vector2i>();
        private readonly IGenericFactory<IChunkButton> _chunkButtonFactory;
        private readonly IMap _mapModel;
        private readonly ITransform _buttonsTransform;

        private long _coinsAmount;
        private int _maxChunksPerRentAction;

        public RentChunkWindowView([Resource("Prefabs/View/Game/RentChunk/RentChunkWindow", ScenePath = "UIRoot/Game/Windows")] TestableGameObject obj,
            IUIRootInheritor rootInheritor, IMap map, IGenericFactory<IChunkButton> chunkButtonFactory, ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            _mapModel = map;
            _chunkButtonFactory = chunkButtonFactory;
            // Reads a Specify field, so those fields must already be filled when this body runs.
            _buttonsTransform = new UnityTransform(_buttonsContainer);
            _background.SetAnchor(rootInheritor.Transform);

            _rentButton.Clicked += () => RentButtonClicked?.Invoke();
            _chunkListButton.Clicked += () => ChunkListButtonClicked?.Invoke();
            // Close goes through the same path as the Escape key.
            _closeButton.Clicked += OnEscapePressed;

            SelectedChunks = new List<IChunk>();
        }

        public event Action ChunkListButtonClicked;
        public event Action RentButtonClicked;
        public event Action<Vector2i> TeleportToChunk;
        public event Action<ChunkRentStatus> UnavailableChunkClicked;

        public List<IChunk> SelectedChunks { get; set; }

        /// <summary>
        /// Lays the chunks within the look radius around the centre out as a square of buttons and
        /// puts the player's mark on the player's chunk, turned as the player looks.
        /// </summary>
        public void Init(Vector2i centralChunkPosition, int chunkletLookRadius, Vector2i playerChunkPosition, float playerRotation,
            bool restoreSelectedChunks, int maxChunksPerRentAction)
        {
            // The limit only blocks new picks. Restored picks above a lower limit are kept.
            _maxChunksPerRentAction = maxChunksPerRentAction;
            if (!restoreSelectedChunks)
            {
                SelectedChunks.Clear();
            }

            // Example: radius 2 gives 5 buttons a side; a 500 by 400 map gives cells of 400 / 5 =
            // 80. Offsets then run from -160 to 160, so the centre chunk sits at the origin.
            var side = chunkletLookRadius * 2 + 1;
            var size = Mathf.Min(_map.width, _map.height) / (float) side;
            var index = 0;
            for (var z = -chunkletLookRadius; z <= chunkletLookRadius; z++)
            {
                for (var x = -chunkletLookRadius; x <= chunkletLookRadius; x++)
                {
                    // A chunk off the map leaves a gap. The index does not advance, so the number
                    // of buttons used equals the number of chunks found.
                    var chunk = _mapModel.GetChunk(centralChunkPosition + new Vector2i(x, z));
                    if (chunk == null)
                    {
                        continue;
                    }

                    var button = GetButton(index++);
                    // One unit less than the cell leaves a visible seam between neighbours.
                    button.Initialize(_buttonsTransform, chunk.Position, new Vector3(x * size, z * size, 0f), size - 1);
                    _buttonPositions[button] = chunk.Position;
                    button.Rentability = chunk.RentStatus;
                    // Picks are matched by position, not by reference, so picks restored from an
                    // earlier Init still light up.
                    button.Selected = SelectedChunks.Any(selected => selected.Position == chunk.Position);
                }
            }

            // Buttons left over from a larger map are hidden.
            for (var i = index; i < _buttons.Count; i++)
            {
                _buttons[i].Enabled = false;
            }

            // Uses the same cell scale as the buttons. A player outside the radius puts the mark
            // outside the grid.
            var playerOffset = playerChunkPosition - centralChunkPosition;
            _playerMark.localPosition = new Vector3(playerOffset.X * size, playerOffset.Z * size, 0f);
            _playerMark.localRotation = Quaternion.Euler(0f, 0f, -playerRotation);
            UpdatePriceLegend();
        }

        /// <summary>
        /// The pooled buttons go back with the base list. Both maps are cleared, so the next Init
        /// creates new buttons through the factory.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            var list = base.Release();
            foreach (var button in _buttons)
            {
                list.Add(button);
            }

            _buttons.Clear();
            _buttonPositions.Clear();
            return list;
        }

        public void SetChunkRentable(IChunk chunk)
        {
            // Disabled buttons keep stale positions, so only enabled ones are searched. A chunk
            // not shown now is ignored.
            var button = _buttons.FirstOrDefault(b => b.Enabled && _buttonPositions[b] == chunk.Position);
            if (button == null)
            {
                return;
            }

            button.Rentability = chunk.RentStatus;
            // A pick is dropped only when the new status can't be rented; a still-rentable pick
            // stays.
            if (!IsSelectable(chunk.RentStatus) && button.Selected)
            {
                button.Selected = false;
                SelectedChunks.RemoveAll(selected => selected.Position == chunk.Position);
                UpdatePriceLegend();
            }
        }

        public void SetChunksListButtonActive(bool isActive)
        {
            _chunkListButton.Enabled = isActive;
        }

        /// <summary>
        /// Shows the price of the picked chunks per day against the coins there are. After a
        /// rent the picks are done with, so reset clears them and the legend.
        /// </summary>
        public void UpdateRentPriceLegend(long coinsAmount, bool reset = false)
        {
            // Stored even on reset, so the next legend shows the new amount.
            _coinsAmount = coinsAmount;
            if (reset)
            {
                SelectedChunks.Clear();
                foreach (var button in _buttons)
                {
                    button.Selected = false;
                }

                _priceLegend.text = string.Empty;
                return;
            }

            UpdatePriceLegend();
        }

        protected override void UpdateLocalization()
        {
            _title.text = LangResources.ChunkRent.RentChunk;
            _rentButton.Label.text = LangResources.ChunkRent.Rent;
            _chunkListButton.Label.text = LangResources.ChunkRent.ChunkList;
            UpdatePriceLegend();
        }

        /// <summary>
        /// Free, own and bonus chunks can be picked; every other status is reported instead.
        /// </summary>
        private static bool IsSelectable(ChunkRentStatus status)
        {
            return status == ChunkRentStatus.AvailableForRent || status == ChunkRentStatus.RentedByCurrentPlayer ||
                   status == ChunkRentStatus.BonusChunk;
        }

        private void ChunkButtonOnClicked(IChunkButton button)
        {
            // The pick and the legend stay as they are; listeners get the status to say why.
            if (!IsSelectable(button.Rentability))
            {
                UnavailableChunkClicked?.Invoke(button.Rentability);
                return;
            }

            var position = _buttonPositions[button];
            // A tap always unpicks. At the limit, a tap on an unpicked chunk does nothing, but the
            // legend is still redrawn.
            if (button.Selected)
            {
                button.Selected = false;
                SelectedChunks.RemoveAll(selected => selected.Position == position);
            }
            else if (SelectedChunks.Count < _maxChunksPerRentAction)
            {
                button.Selected = true;
                // The chunk is taken from the map model by the position stored for the button.
                SelectedChunks.Add(_mapModel.GetChunk(position));
            }

            UpdatePriceLegend();
        }

        private void ChunkButtonOnLongPressed(Vector2i chunkPosition)
        {
            TeleportToChunk?.Invoke(chunkPosition);
        }

        private IChunkButton GetButton(int index)
        {
            // Reused buttons keep the handlers from when they were created, so they are not
            // subscribed again.
            if (index < _buttons.Count)
            {
                _buttons[index].Enabled = true;
                return _buttons[index];
            }

            // Handlers are attached once, here, so a button never fires twice per tap.
            var button = _chunkButtonFactory.Create();
            button.Clicked += ChunkButtonOnClicked;
            button.LongPressed += ChunkButtonOnLongPressed;
            _buttons.Add(button);
            return button;
        }

        private void UpdatePriceLegend()
        {
            // No picks give an empty legend rather than a price of 0.
            if (SelectedChunks.Count == 0)
            {
                _priceLegend.text = string.Empty;
                return;
            }

            // Example: three picked chunks at 10 a day each show a price of 30.
            var price = SelectedChunks.Sum(chunk => chunk.DailyRentPrice);
            _priceLegend.text = $"{LangResources.Common.Price}: {price} / {LangResources.Common.YouHave}: {_coinsAmount} {LangResources.Common.Coins}";
        }
    }
}
