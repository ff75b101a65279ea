using System;
using Planet.Enums.View;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.RentChunkView
{
    /// <summary>
    /// Square over one chunk of the rent map, coloured by whether the chunk can be rented. A tap
    /// raises Clicked, holding it for a second raises LongPressed instead.
    /// </summary>
    internal class ChunkButton : RuntimeInstantiatedItem, IChunkButton
    {
        /// <summary>
        /// In seconds of real time, so a long press counts the same while the game is paused or
        /// slowed.
        /// </summary>
        private const float LongPressDuration = 1f;

        [Specify]
        private UISprite _background;

        [Specify("Selection")]
        private UISprite _selection;

        private Vector2i _chunkPosition;
        private bool _longPressed;
        private float _pressStartTime;
        private ChunkRentStatus _rentability;

        public ChunkButton([Resource("Prefabs/View/Game/RentChunk/ChunkButton")] TestableGameObject obj) : base(obj)
        {
            UIEventListener.Get(_background.gameObject).onPress += BackgroundOnPress;
            // Press handling must see the release before the click does, or a long press also
            // raises Clicked.
            UIEventListener.Get(_background.gameObject).onClick += go => BackgroundOnClick();
            _selection.enabled = false;
        }

        public event Action<IChunkButton> Clicked;
        public event Action<Vector2i> LongPressed;

        public ChunkRentStatus Rentability
        {
            get { return _rentability; }
            set
            {
                _rentability = value;
                _background.color = GetColor(value);
            }
        }

        public bool Selected
        {
            get { return _selection.enabled; }
            set { _selection.enabled = value; }
        }

        public void Initialize(ITransform buttonsContainer, Vector2i chunkPosition, Vector3 screeenPosition, float size)
        {
            Initialize(buttonsContainer, chunkPosition.ToString());
            _chunkPosition = chunkPosition;
            this.SetLocalPosition(screeenPosition);
            // The square is size rounded to whole pixels, e.g. 37.6 gives 38 by 38.
            _background.width = _background.height = Mathf.RoundToInt(size);
        }

        public override System.Collections.Generic.IList<IReleasable> Release()
        {
            // Cleared before the base release, so earlier subscribers get no more events from this
            // button.
            Clicked = null;
            LongPressed = null;
            return base.Release();
        }

        /// <summary>
        /// Free chunks are green, own ones blue, bonus ones gold, taken ones red and chunks that
        /// can't be rented grey.
        /// </summary>
        private static Color GetColor(ChunkRentStatus status)
        {
            // All colours have alpha 160 of 255, about 63% opaque, so the map shows through.
            switch (status)
            {
                case ChunkRentStatus.AvailableForRent:
                    return new Color32(96, 200, 96, 160);
                case ChunkRentStatus.RentedByCurrentPlayer:
                    return new Color32(80, 150, 230, 160);
                case ChunkRentStatus.BonusChunk:
                    return new Color32(230, 190, 60, 160);
                case ChunkRentStatus.RentedByOtherPlayer:
                    return new Color32(220, 80, 70, 160);
                // Any other status, including values added later, is grey.
                default:
                    return new Color32(128, 128, 128, 160);
            }
        }

        private void BackgroundOnClick()
        {
            // The release that ends a long press is not a tap.
            if (_longPressed)
            {
                _longPressed = false;
                return;
            }

            Clicked?.Invoke(this);
        }

        private void BackgroundOnPress(GameObject go, bool pressed)
        {
            // A new press clears the flag, so a long press whose click never came cannot swallow
            // the next tap.
            if (pressed)
            {
                _longPressed = false;
                _pressStartTime = Time.realtimeSinceStartup;
                return;
            }

            // Measured at release: pressed at 10.0 s and let go at 11.2 s is a long press, at 10.6
            // s a tap. Nothing fires while the finger is still down.
            if (Time.realtimeSinceStartup - _pressStartTime >= LongPressDuration)
            {
                _longPressed = true;
                LongPressed?.Invoke(_chunkPosition);
            }
        }
    }
}
