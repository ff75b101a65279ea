/*
 * Shows a zoomable, scrollable map where the player places a pin, types coordinates or picks a
 * spawn zone, then teleports or goes home. World X/Z positions and pin sprite positions are
 * converted into each other through a per-map ratio and origin offset, and a bounding rectangle
 * limits which coordinates are accepted. LastCorrectCoordinates is the shared anchor: clicks,
 * drags, typed input and drop-down picks all pass through SetCoordinatesInputValue, which either
 * updates it or falls back to it. The public Initialize must run before use because it subscribes
 * the pinch handlers, and Close removes them and releases the texture.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Planet.Ads;
using Planet.Enums;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.Tools.NGUIExtensions;
using Planet.View.Shared.DropDown;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.UIRootInheritor;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using Vector3 = UnityEngine.Vector3;

namespace Planet.View.Game.Windows.MapViewWindow
{
    public class MapWindowView : OffsettableView, IMapWindowView
    {
        #region Fields

        private const string MapTexturePath = "Images/Map/{0}";

        private readonly IFingerGesturesWrapper _fingerGesturesWrapper;
        private readonly Vector3 _mapCenter;
        private readonly Transform _mapTextureTransform;
        private readonly float _maxScale;
        private readonly float _minScale;
        private readonly IUIRootInheritor _uiRoot;
        private readonly Vector3 _originalPos;
        /// <summary>
        /// One-shot 500 ms timer that clears _time, so a first map click only counts toward a
        /// double click within that window.
        /// </summary>
        private readonly Timer _timer = new Timer(500) {AutoReset = false};
        /// <summary>
        /// Characters the coordinate field accepts: digits, separators and the minus sign.
        /// </summary>
        private readonly char[] _validationSymbols = {':', ' ', '-', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};

        [Specify("BackgroundInner/BackButton")] private readonly UIButtonAdv _backButton;
        [Specify] private readonly UISprite _background;

        [Specify("BackgroundInner/TopStrip/CloseBtn")]
        private readonly UIButtonAdv _closeButton;

        [Specify("BackgroundInner/CoordinatesInput")]
        private readonly UIInput _coordinatesInput;

        [Specify("BackgroundInner/DropDown", CreateIfMissing = true)]
        private IconDropDown<pSpawnZone> _dropDown;

        [Specify("BackgroundInner/HomeButton")]
        private readonly UIIconButton _homeButton;

        [Specify("BackgroundInner/Map")] private readonly UISprite _mapBackground;
        [Specify("BackgroundInner/Map/Panel")] private readonly UIPanel _mapPanel;
        [Specify("BackgroundInner/Map/Panel/Parent/Texture/MapPin")]
        private readonly UISprite _mapPin;

        [Specify("BackgroundInner/Map/Panel/Parent/Texture/MapPinHidden")]
        private readonly UIWidget _mapPinHidden;

        private Rect _mapRect;

        [Specify("BackgroundInner/Map/Panel")] private readonly UIScrollView _mapScrollView;
        private Vector2 _mapSize;
        private float _mapRatio;

        [Specify("BackgroundInner/Map/Panel/Parent/Texture")]
        private readonly UITexture _mapTexture;

        private MapType _mapType;

        [Specify("BackgroundInner/Map/Panel/Parent")]
        private readonly Transform _parentTransform;

        private Vector3 _prevPosition;
        [Specify("BackgroundInner/TeleportButton")] private readonly UIButtonAdv _teleportButton;

        /// <summary>
        /// Time.time of the first click of a possible double click; 0 means no pending first click.
        /// </summary>
        private float _time;
        [Specify("BackgroundInner/TopStrip/WindowLabel")]
        private readonly UILabel _windowLabel;

        /// <summary>
        /// Sprite-space position of world origin for the current map type, added after dividing
        /// world coordinates by _mapRatio.
        /// </summary>
        private Vector3 _zeroCoordinate;

        #endregion

        #region Events

        public event Action HomeButtonClick;
        public event Action<Vector2i?> TeleportButtonClick;

        #endregion

        #region Props

        public ITransform DropDownTransform { get; private set; }
        public Vector3i LastCorrectCoordinates { get; private set; }

        public bool ProcessFingerGestures { get; set; }
        #endregion

        #region ClassLifeCycles

        public MapWindowView([Resource("Prefabs/View/Game/Windows/MapWindow", ScenePath = "UIRoot/Shared")] TestableGameObject obj,
            IUIRootInheritor uiRoot,
            IFingerGesturesWrapper fingerGesturesWrapper,
            ILocalizationService localizationService)
            : base(obj, localizationService)
        {
            _uiRoot = uiRoot;

            _fingerGesturesWrapper = fingerGesturesWrapper;

            _background.SetUnifiedAnchor(uiRoot.Transform);

            // Minimum zoom fits the texture width to the panel width. For example, a 700-wide
            // panel and a 1400-wide texture give 0.5, so the maximum zoom is 1.0.
            _parentTransform.localScale = Vector3.one * _mapPanel.width / _mapTexture.width;

            _minScale = _parentTransform.localScale.x;
            _maxScale = _minScale * 2f;

            // Runs with the texture the prefab already holds, because the private Initialize reads
            // _mapTexture.mainTexture.width.
            Initialize(MapType.Original);

            _coordinatesInput.onValidate += CoordinatesInputOnValidate;
            EventDelegate.Add(_coordinatesInput.onSubmit, CoordinatesInputOnSubmit);

            UIEventListener.Get(_mapTexture.gameObject).onClick += go => MapOnClick();
            UIEventListener.Get(_mapBackground.gameObject).onClick += go => MapOnClick();
            UIEventListener.Get(_mapPin.gameObject).onDrag += (go, delta) => MapPinOnDrag();
            UIEventListener.Get(_mapPin.gameObject).onClick += go => MapPinOnClick();

            _backButton.Clicked += BackButtonOnClicked;
            _closeButton.Clicked += CloseButtonOnClicked;
            _teleportButton.Clicked += TeleportButtonOnClicked;
            _homeButton.Clicked += HomeButtonOnClicked;

            _mapTextureTransform = _mapTexture.cachedTransform;
            _mapCenter = _parentTransform.position;
            _originalPos = _mapTextureTransform.position;

            DropDownTransform = _dropDown.ItemsTransform;

            _dropDown.Clicked += DropDownOnClicked;

            // A large negative delta asks for the smallest allowed scale at startup. The method
            // returns early if that scale is already set.
            ScaleFromPosition(-999f, Vector3.zero);

            _timer.Elapsed += TimerOnElapsed;
        }

        #endregion

        #region Methods.Public

        public void Initialize(Vector2i position, string teleportButtonText, MapType mapType, List<IDropDownItem<pSpawnZone>> list, pSpawnZone selectedSpawnZone)
        {
            // The texture is picked by the MapType name, for example Images/Map/Islands.
            _mapTexture.mainTexture = Resources.Load<Texture2D>(string.Format(MapTexturePath, mapType));
            _mapTexture.width = _mapTexture.mainTexture.width;
            _mapTexture.height = _mapTexture.mainTexture.height;

            // This must follow the texture load, because the map rect and ratio are computed from
            // the new texture's width.
            if (mapType != _mapType)
            {
                Initialize(mapType);
            }

            // Close removes these handlers once. A second Initialize without Close in between
            // leaves them attached twice.
            _fingerGesturesWrapper.PinchMove += FingerGesturesOnPinchMove;
            _fingerGesturesWrapper.PinchBegin += FingerGesturesOnPinchBegin;
            _fingerGesturesWrapper.PinchEnd += FingerGesturesOnPinchEnd;

            // Z is negated here to match the negated Y that SetCoordinatesInputValue passes to
            // _mapRect.Contains.
            Vector2i pos = new Vector2i(position.X, -position.Z);

            // Widens the accepted rect so the starting position always passes the Contains check.
            // For example, with xMax 50 and X 60, xMax becomes 61. A value on an edge also widens
            // it, because Contains excludes the max edge.
            if (pos.X <= _mapRect.xMin)
            {
                _mapRect.xMin = pos.X - 1;
            }
            else if (pos.X >= _mapRect.xMax)
            {
                _mapRect.xMax = pos.X + 1;
            }

            if (pos.Z <= _mapRect.yMin)
            {
                _mapRect.yMin = pos.Z - 1;
            }
            else if (pos.Z >= _mapRect.yMax)
            {
                _mapRect.yMax = pos.Z + 1;
            }

            SetPinPosition(new Vector3i(position.X, position.Z, 0));

            // The hidden marker stays at the starting position and is not moved when the pin
            // moves.
            _mapPinHidden.SetLocalPosition((Vector3) new Vector3i(position.X, position.Z, 0) / _mapRatio + _zeroCoordinate);

            _teleportButton.Text = teleportButtonText;

            ProcessFingerGestures = true;

            // The font change must follow the drop-down Initialize, which is what puts the items
            // in the list.
            _dropDown.Initialize(list, UIPopupList.Position.Below);

            foreach (IDropDownItem<pSpawnZone> item in list)
            {
                item.Obj.Transform.Transform.ChangeLabelFont(LocalizationService.LabelFont);
            }

            UpdateDropDown(selectedSpawnZone);
        }

        public void SetLastMapPosition(Vector3i lastMapPosition)
        {
            LastCorrectCoordinates = lastMapPosition;
        }

        public override void Close()
        {
            // Clears any pending first click so the next session does not pair it into a double
            // click.
            _time = 0;

            _fingerGesturesWrapper.PinchMove -= FingerGesturesOnPinchMove;
            _fingerGesturesWrapper.PinchBegin -= FingerGesturesOnPinchBegin;
            _fingerGesturesWrapper.PinchEnd -= FingerGesturesOnPinchEnd;

            base.Close();

            // Drops the texture reference after closing. The public Initialize loads it again.
            _mapTexture.mainTexture = null;
        }

        #endregion

        #region Methods.Private

        private void BackButtonOnClicked()
        {
            OnEscapePressed();
        }

        private void CloseButtonOnClicked()
        {
            OnEscapePressed();
        }

        private void DropDownOnClicked(pSpawnZone spawnZone)
        {
            UpdateDropDown(spawnZone);
            // The zone centre's x and z go into the X and Y slots of Vector3i, the same layout
            // SetPinPosition expects elsewhere.
            SetPinPosition(new Vector3i(spawnZone.center.x, spawnZone.center.z, 0));
        }

        private void FingerGesturesOnPinchBegin()
        {
            if (!ProcessFingerGestures)
            {
                return;
            }

            // Disables the pin and map colliders and the scroll view for the length of the pinch,
            // so two fingers do not also register as clicks or drags.
            _dropDown.Close();

            _mapPin.GetComponent<Collider>().enabled = false;
            _mapScrollView.enabled = false;
            _mapTexture.GetComponent<Collider>().enabled = false;
        }

        private void FingerGesturesOnPinchEnd()
        {
            if (!ProcessFingerGestures)
            {
                return;
            }

            _mapPin.GetComponent<Collider>().enabled = true;
            _mapScrollView.enabled = true;
            // Recomputes the scroll bounds for the scale the pinch left behind.
            _mapScrollView.UpdateScrollbars(true);
            _mapTexture.GetComponent<Collider>().enabled = true;

            // If the scale is below the minimum, it snaps back to the minimum and restores the
            // original layout. The parent takes the mirrored X/Y of the texture's original
            // position.
            if (_parentTransform.localScale.x < _minScale || _parentTransform.localScale.y < _minScale)
            {
                _parentTransform.localScale = Vector3.one * _minScale;
                _parentTransform.position = new Vector3(_originalPos.x * -1f, _originalPos.y * -1f, _originalPos.z);
                _mapTextureTransform.position = _originalPos;
            }
        }

        private void FingerGesturesOnPinchMove(Vector2 position, float delta)
        {
            if (!ProcessFingerGestures)
            {
                return;
            }

            Zoom(position, delta);
        }

        private void HomeButtonOnClicked()
        {
            OnHomeButtonClick();
            Close();
        }

        private void TeleportButtonOnClicked()
        {
            int coordX;
            int coordZ;

            // Teleports only when the typed text parses to exactly LastCorrectCoordinates.
            // Otherwise the press acts as a submit: it moves the pin and rewrites the field with
            // accepted coordinates, so a second press teleports.
            if (ParseCoordinates(_coordinatesInput.value, out coordX, out coordZ) && LastCorrectCoordinates.X == coordX && LastCorrectCoordinates.Y == coordZ)
            {
                OnTeleportButtonClick(new Vector2i(coordX, coordZ));
                Close();
            }
            else
            {
                CoordinatesInputOnSubmit();
            }
        }

        /// <summary>
        /// Raised on a timer thread once the 500 ms window passes with no second click.
        /// </summary>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            _time = 0;
        }

        protected override List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection)
        {
            return new List<OriginalAnchor> {new OriginalAnchor(_background, true)};
        }

        protected override void UpdateLocalization()
        {
            _windowLabel.text = LangResources.Common.Map;
            _teleportButton.Text = LangResources.Common.Teleport;
        }

        #region MapMethods

        private void CoordinatesInputOnSubmit()
        {
            int coordX;
            int coordZ;

            if (ParseCoordinates(_coordinatesInput.value, out coordX, out coordZ))
            {
                SetPinPosition(new Vector3i(coordX, coordZ, 0));
            }
            else
            {
                // Falls back to the last accepted position only when its X is not int.MinValue,
                // the value this code checks for.
                if (LastCorrectCoordinates.X != int.MinValue)
                {
                    SetPinPosition(LastCorrectCoordinates);
                }
            }
        }

        /// <summary>
        /// NGUI input validator. Returning '\0' rejects the typed character, and any character in
        /// _validationSymbols is kept as typed.
        /// </summary>
        private char CoordinatesInputOnValidate(string text, int charIndex, char addedChar)
        {
            if (_validationSymbols != null)
            {
                foreach (char c in _validationSymbols)
                {
                    if (Equals(c, addedChar))
                    {
                        return addedChar;
                    }
                }
            }

            return '\0';
        }

        /// <summary>
        /// Sets the per-map size and origin offset, then derives the ratio and the accepted rect.
        /// With made-up values of size (100, 80), offset (0, 0) and ratio 1, the half size is (50,
        /// 40) and the rect spans x -50..50 and y -40..40.
        /// </summary>
        private void Initialize(MapType mapType)
        {
            _mapType = mapType;

            switch (mapType)
            {
                case MapType.Original:
                    _mapSize = new Vector2(715f, 636f);
                    _zeroCoordinate = new Vector2(-169f, -516f);
                    break;
                case MapType.Islands:
                    _mapSize = new Vector2(892f, 586f);
                    _zeroCoordinate = new Vector2(91f, -117f);
                    break;
                case MapType.Earth:
                    _mapSize = new Vector2(1002f, 651f);
                    _zeroCoordinate = new Vector2(-533f, 289f);
                    break;
                default:
                    _mapSize = new Vector2(715f, 636f);
                    _zeroCoordinate = new Vector2(-169f, -516f);
                    // Unknown map types log an error and use the same values as Original.
                    SLogger.LogError("Add code for new MapType", false);
                    break;
            }

            // World units per texture pixel. A ratio below 1 spreads world coordinates over more
            // pixels.
            _mapRatio = _mapSize.x / _mapTexture.mainTexture.width;

            Vector2 halfMapSize = new Vector2(Mathf.CeilToInt(_mapSize.x * 0.5f), Mathf.CeilToInt(_mapSize.y * 0.5f));

            Vector3 zeroCoordinate = _zeroCoordinate * _mapRatio;

            int xMin = -Mathf.CeilToInt(halfMapSize.x + zeroCoordinate.x);
            int yMin = Mathf.CeilToInt(zeroCoordinate.y - Mathf.Abs(halfMapSize.y));

            _mapRect = new Rect
            {
                xMin = xMin,
                yMin = yMin,
                xMax = _mapSize.x + xMin,
                yMax = _mapSize.y + yMin
            };
        }

        private void MapOnClick()
        {
            // Puts the pin at the clicked world point, then derives the coordinates back from its
            // local position.
            _mapPin.transform.position = _uiRoot.Camera.ScreenToWorldPoint(UICamera.lastEventPosition);
            UpdateCoordinatesInput();

            _dropDown.Close();

            ScaleByDoubleClick(UICamera.lastEventPosition);
        }

        private void MapPinOnClick()
        {
            _dropDown.Close();

            ScaleByDoubleClick(UICamera.lastEventPosition);
        }

        private void MapPinOnDrag()
        {
            _dropDown.Close();

            UpdateCoordinatesInput();
        }

        private bool ParseCoordinates(string coordsString, out int parsedCoordX, out int parsedCoordZ)
        {
            parsedCoordX = parsedCoordZ = 0;
            // Splits on spaces and colons and needs exactly two parts. "12:-5" and "12 -5" parse,
            // but "12 : -5" yields empty parts and fails.
            string[] parts = coordsString.Trim().Split(new[] {' ', ':'});

            return (parts.Length == 2) && int.TryParse(parts[0], out parsedCoordX) && int.TryParse(parts[1], out parsedCoordZ);
        }

        /// <summary>
        /// Two clicks within 0.5 s and 0.2 screen units of each other toggle the zoom. If the map
        /// is zoomed in, a delta of -9999 clamps to the minimum scale; otherwise +9999 clamps to
        /// the maximum.
        /// </summary>
        private void ScaleByDoubleClick(Vector3 midPoint)
        {
            if (_time > 0)
            {
                if (Time.time - _time < 0.5f)
                {
                    if ((_prevPosition - midPoint).magnitude < 0.2f)
                    {
                        int deltaMode = _parentTransform.localScale.x > _minScale ? -9999 : 9999;
                        ScaleFromPosition(deltaMode, midPoint);
                        _mapScrollView.UpdatePosition();
                        _mapScrollView.RestrictWithinBounds(true);
                    }
                }

                // The second click always ends the pending pair, whether or not it qualified.
                _time = 0;
                _timer.Stop();
            }
            else
            {
                _time = Time.time;
                _prevPosition = midPoint;
                _timer.Start();
            }
        }

        /// <summary>
        /// Zooms around a screen point. It moves the parent pivot to the touch point and shifts the
        /// texture back by that offset divided by the new scale, so the content under the touch
        /// point stays in place.
        /// </summary>
        private void ScaleFromPosition(float delta, Vector3 touchPosition)
        {
            var newTouchPos = _uiRoot.Camera.ScreenToWorldPoint(touchPosition);

            // Returns with nothing changed when the touch point is already at the pivot, or when
            // clamping leaves the scale as it was (for example, zooming in while at the maximum).
            if (newTouchPos == _parentTransform.position)
            {
                return;
            }

            Vector3 oldScale = _parentTransform.localScale;

            Vector3 newScale = MathU.Clamp(new Vector3(oldScale.x + delta, oldScale.y + delta, 1), _minScale, _maxScale);

            if (newScale == _parentTransform.localScale)
            {
                return;
            }

            var oldLocal = _parentTransform.localPosition;
            _parentTransform.position = newTouchPos;
            var dif = _parentTransform.localPosition - oldLocal;

            var mapLocal = _mapTextureTransform.localPosition;

            mapLocal.x -= dif.x / newScale.x;
            mapLocal.y -= dif.y / newScale.y;

            _mapTextureTransform.localPosition = mapLocal;

            _parentTransform.localScale = newScale;
            // The pins are scaled by the inverse of the map scale, so their on-screen size stays
            // the same at any zoom.
            _mapPin.SetLocalScale(1f / newScale.x);
            _mapPinHidden.SetLocalScale(1f / newScale.x);
        }

        /// <summary>
        /// Accepts a position inside _mapRect and stores it as LastCorrectCoordinates. Otherwise it
        /// writes the previous accepted position into the field instead. Either way the field shows
        /// "X:Y", and the return value tells which case happened.
        /// </summary>
        private bool SetCoordinatesInputValue(Vector3i position)
        {
            bool isCorrectCoordinates;

            if (_mapRect.Contains(new Vector3(position.X, -position.Y)))
            {
                isCorrectCoordinates = true;
                LastCorrectCoordinates = position;
            }
            else
            {
                position = LastCorrectCoordinates;
                isCorrectCoordinates = false;
            }

            _coordinatesInput.value = string.Format("{0}:{1}", Mathf.FloorToInt(position.X), Mathf.FloorToInt(position.Y));

            return isCorrectCoordinates;
        }

        private void SetPinPosition(Vector3i position)
        {
            SetCoordinatesInputValue(position);
            // The sprite goes to LastCorrectCoordinates, not the requested position, so
            // out-of-range requests leave the pin where it was.
            SetPinSpritePosition(LastCorrectCoordinates);

            // Scrolls so the pin sits at the panel centre, then clamps the scroll so the map edges
            // stay inside the view.
            _mapScrollView.MoveAbsolute(_mapCenter - _mapPin.cachedTransform.position);
            _mapScrollView.UpdatePosition();
            _mapScrollView.RestrictWithinBounds(true);
        }

        private void SetPinSpritePosition(Vector3i position)
        {
            _mapPin.SetLocalPosition((Vector3) position / _mapRatio + _zeroCoordinate);
        }

        private void UpdateCoordinatesInput()
        {
            // Inverse of SetPinSpritePosition: subtract the origin offset, then multiply by the
            // ratio.
            Vector3i position = (Vector3i) ((_mapPin.cachedTransform.localPosition - _zeroCoordinate) * _mapRatio);

            if (!SetCoordinatesInputValue(position))
            {
                // A drag or click outside the rect snaps the pin sprite back to the last accepted
                // position.
                SetPinSpritePosition(LastCorrectCoordinates);
            }
        }

        private void UpdateDropDown(pSpawnZone selectedSpawnZone)
        {
            // Reads the first language entry, so the zone needs at least one.
            var prefix = selectedSpawnZone.language[0].GetCountryPrefix();

            _dropDown.Update(selectedSpawnZone, prefix, selectedSpawnZone.name);
        }

        private void Zoom(Vector2 position, float delta)
        {
            // Scales pinch deltas down. For example, a delta of 40 becomes a 0.1 scale step before
            // clamping.
            delta /= 400f;
            ScaleFromPosition(delta, position);
        }

        protected virtual void OnHomeButtonClick()
        {
            Action handler = HomeButtonClick;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Only non-null coordinates are passed from this class.
        /// </summary>
        protected virtual void OnTeleportButtonClick(Vector2i? obj)
        {
            Action<Vector2i?> handler = TeleportButtonClick;
            if (handler != null)
            {
                handler(obj);
            }
        }

        #endregion

        #endregion
    }
}
