/*
 * Drives the sky around the camera: fog, sky color, clouds, sun, moon, stars and weather, plus the
 * light map and sky-light offset that shaders read. Enable creates the sub-controllers once
 * through the factory, subscribes to the time tick and to sun-light changes, and picks the
 * environment from the block the camera is in. SetEnvironment then sets fog distances and decides
 * which sky parts are visible. Sun-light changes pass through UpdateLight into brightness, fog and
 * cloud colors, and SkyLightLevelChanged tells listeners when the light shifted enough. Disable
 * hides everything but keeps the sub-controllers, and Release hands them to the caller.
 */
using System;
using System.Collections.Generic;
using Planet.Enums.Environment;
using Planet.Model.Environment;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Options;
using Planet.Service.Environment;
using Planet.Service.Map;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.Controller.Environment
{
    public class EnvironmentController : TestableComponent, IEnvironmentController
    {
        private static readonly Color SkyColor = new Color32(126, 171, 255, 255);
        private static readonly Color FogColor = new Color32(191, 214, 255, 255);
        private static readonly Color InLavaColor = new Color32(185, 50, 50, 255);
        private static readonly Color InPortalColor = new Color32(185, 50, 185, 255);
        private static readonly Color InWaterColor = new Color32(107, 158, 158, 255);
        /// <summary>
        /// GetFogColor indexes this array with (int)_currentEnvironment, so the entries must follow
        /// the numeric order of EnvironmentType.
        /// </summary>
        private static readonly Color[] FogColors = { FogColor, InWaterColor, InLavaColor, InPortalColor };

        private static readonly Color CloudsColor = Color.white;
        private static readonly Color CloudsInWaterColor = new Color32(98, 161, 161, 255);
        /// <summary>
        /// GetCloudsColor indexes this array the same way as FogColors. Lava and portal reuse the
        /// fog tints.
        /// </summary>
        private static readonly Color[] CloudsColors = { CloudsColor, CloudsInWaterColor, InLavaColor, InPortalColor }; 

        /// <summary>
        /// The skybox is shown only when ChunkletLookRadius is at least this value.
        /// </summary>
        private const int MinSkyVisibleDistance = 3;
        private const string DynamicSkyShaderDirective = "DYNAMIC_SKY";
        protected const string LightMapShaderField = "_LightMap";
        protected const string SkyLightOffsetShaderField = "_SkyLightOffset";
        private readonly IRender _render;
        private ITransform _cameraTransform;
        private ICloudsController _cloudsController;
        /// <summary>
        /// These fields hold the option values last applied. UpdateSettings compares them with
        /// Options so that it acts only on changes.
        /// </summary>
        private bool _currentCloudsEnableValue;
        private EnvironmentType _currentEnvironment;
        private bool _currentFancyGraphicsValue;
        /// <summary>
        /// Makes repeated Enable calls do nothing until Disable clears it.
        /// </summary>
        private bool _enabled;
        private bool _enableEnvironmentRenderers;
        private bool _isVisibleSky;
        private bool _isWeatherEnabled;
        /// <summary>
        /// The sky-light offset at the last time UpdateLight reported a change without fancy
        /// graphics. Later offsets are measured against it.
        /// </summary>
        private float _prevSkyLightOffset;
        private ISkyCameraController _skyCameraController;
        public event Action SkyLightLevelChanged;
        protected IEnvironmentControllersFactory EnvironmentControllersFactory { get; }
        protected bool IsDisableNight { get; set; }
        protected ILightCalculationService LightCalculationService { get; }
        protected IMap Map { get; }
        protected IMoonController MoonController { get; private set; }
        public Color32 SkyBackgroundColor { get { return _skyCameraController.BackgroundColor; } set { _skyCameraController.BackgroundColor = value; } }
        protected IOptions Options { get; }
        /// <summary>
        /// Starts at full brightness. GetSkyBrightness later keeps it between 0.075 and 1.
        /// </summary>
        protected float SkyBrightness { get; set; } = 1;
        protected float SkyLightOffset { get; set; }
        protected IStarsController StarsController { get; private set; }
        protected ISunController SunController { get; private set; }
        protected ISunLightService SunLightService { get; private set; }
        protected ITimeController TimeController { get; }
        protected IWeatherController WeatherController { get; private set; }
        public bool WaterBreathing { get; private set; }

        public EnvironmentController(
            [Resource(
                "Prefabs/Environment/Sky",
                ScenePath = "ActiveGameObject",
                DontCreateDuplicates = true)]
            TestableGameObject obj,
            ISunLightService sunLightService,
            ILightCalculationService lightCalculationService,
            IEnvironmentControllersFactory environmentControllersFactory,
            IOptions options,
            IRender render,
            IToolsService toolsService,
            IMap map) : base(obj)
        {
            SunLightService = sunLightService;

            Obj.Transform.LocalPosition = Vector3.zero;
            EnvironmentControllersFactory = environmentControllersFactory;
            Options = options;
            _render = render;
            TimeController = toolsService.TimeController;
            Map = map;
            LightCalculationService = lightCalculationService;
            _currentCloudsEnableValue = Options.EnableClouds;
            _currentFancyGraphicsValue = Options.FancyGraphics;
            IsDisableNight = Options.DisableNight;
            // Unknown guarantees that the first ChangeEnvironment call applies a real environment.
            _currentEnvironment = EnvironmentType.Unknown;
            LightCalculationService.SetFancyGraphics(_currentFancyGraphicsValue);

            // The sky stays hidden until Enable, which also creates the sub-controllers.
            Obj.SetActive(false);
        }

        /// <summary>
        /// Определяет окружение
        /// </summary>        
        public void ChangeEnvironment(bool force = false)
        {
            // Reads the block at the camera position, so _cameraTransform must already be set
            // through Enable or SetFollowCamera.
            EnvironmentType environment = GetEnvironment(Map.GetBlockData(Vector3i.Unity2MapPosition(_cameraTransform.Position)).Id);
            // Unless forced, staying in the same kind of block changes nothing, so calling this
            // often costs only the block lookup.
            if (!force && environment == _currentEnvironment)
                return;
            SetEnvironment(environment);
        }

        public virtual void Disable()
        {
            // Only the light handler is removed here. The Tick handler stays, and Enable removes
            // it before adding it again, so it is never subscribed twice.
            SunLightService.LightLevelChanged -= SunLightServiceOnLightLevelChanged;
            Obj.SetActive(false);
            _render.Fog = false;
            // The null checks let Disable run before Enable has created anything, for example from
            // Release.
            if (_skyCameraController != null) _skyCameraController.SetActive(false);
            if (_cloudsController != null) _cloudsController.SetActive(false);
            if (SunController != null) SunController.SetActive(false);
            if (StarsController != null) StarsController.SetActive(false);
            if (MoonController != null) MoonController.SetActive(false);
            if (WeatherController != null) WeatherController.SetActive(false);
            SunLightService.Disable();
            _enabled = false;
        }

        public virtual void Enable(ITransform cameraTransform)
        {
            if (_enabled)
                return;
            _currentCloudsEnableValue = Options.EnableClouds;
            _currentFancyGraphicsValue = Options.FancyGraphics;
            IsDisableNight = Options.DisableNight;

            Obj.SetActive(true);
            // Each sub-controller is created on the first Enable and reused after Disable. The sky
            // camera comes first because SetFollowCamera forwards to it.
            _skyCameraController = _skyCameraController ?? EnvironmentControllersFactory.CreateSkyCameraController();
            SetFollowCamera(cameraTransform);
            _skyCameraController.SetActive(true);
            _cloudsController = _cloudsController ?? EnvironmentControllersFactory.CreateCloudsController();
            _cloudsController.SetActive(Options.EnableClouds);
            // BuildClouds only queues a task, so the clouds appear later on the main thread.
            _cloudsController.BuildClouds(_currentFancyGraphicsValue);
            SunController = SunController ?? EnvironmentControllersFactory.CreateSunController();
            StarsController = StarsController ?? EnvironmentControllersFactory.CreateStarsController();
            MoonController = MoonController ?? EnvironmentControllersFactory.CreateMoonController();
            // Active weather hides the sun, stars and moon; ToggleWeatherState keeps these in step
            // later.
            SunController.SetActive(!_isWeatherEnabled);
            StarsController.SetActive(!_isWeatherEnabled);
            MoonController.SetActive(!_isWeatherEnabled);
            WeatherController = WeatherController ?? EnvironmentControllersFactory.CreateWeatherController();
            WeatherController.SetActive(true);
            // Removing the handler before adding it keeps a single subscription across repeated
            // Enable calls.
            WeatherController.WeatherChanged -= OnWeatherChanged;
            WeatherController.WeatherChanged += OnWeatherChanged;
            // Resetting to Unknown makes ChangeEnvironment apply SetEnvironment even when the
            // camera is in the same kind of block as before Disable.
            _currentEnvironment = EnvironmentType.Unknown;
            ChangeEnvironment(false);
            TimeController.Tick -= TimeControllerOnTick;
            TimeController.Tick += TimeControllerOnTick;
            // Added without a prior removal. Disable removes it, and the _enabled guard stops a
            // second Enable from adding it again.
            SunLightService.LightLevelChanged += SunLightServiceOnLightLevelChanged;
            // Light is applied and listeners are told right away, so colors and chunks match the
            // current offset without waiting for a change.
            UpdateLight();
            OnLightLevelChanged();
            _enabled = true;
        }

        public void EnableEnvironmentRenderers(bool value)
        {
            _enableEnvironmentRenderers = value;
            // The background is black while renderers are off and the current fog color otherwise.
            if (_skyCameraController != null) _skyCameraController.BackgroundColor = value ? GetFogColor() : (Color32)Color.black;
            // Clouds are shown only when the clouds option is on and renderers are enabled; & on
            // two bools gives the same result as &&.
            if (_cloudsController != null) _cloudsController.SetActive(_currentCloudsEnableValue & value);
            if (StarsController != null) StarsController.SetVisible(value);
            if (MoonController != null) MoonController.IsVisible = value;
            if (SunController != null) SunController.IsVisible = value;
            if (WeatherController != null) WeatherController.SetActive(value);
        }

        public void EnableNightVision(bool state)
        {
            SunLightService.NightVision = state;
        }

        public void FixPartOfDay(pPartOfDay? partOfDay)
        {
            SunLightService.FixPartOfDay(partOfDay);
            SunController.FixPartOfDay(partOfDay);
            MoonController.FixPartOfDay(partOfDay);
            StarsController.FixPartOfDay(partOfDay);
        }

        public Color32 GetBlockLight(Vector3i position)
        {
            // Opaque blocks count as full sky light (15); only transparent blocks use their stored
            // SkyLight.
            var skyLight = 15f;
            BlockData blockData = Map.GetBlockData(position);
            if (blockData.IsTransparent)
                skyLight = blockData.SkyLight;
            return GetLight(skyLight, blockData.BlockLight);
        }

        /// <summary>
        /// Смешивает skyLight и blockLight
        /// </summary>
        public Color32 GetLight(float skyLight, float blockLight = 0)
        {
            // The sky light, shifted by the time-of-day offset, acts as a floor for block light.
            // For skyLight 15, offset -6 and blockLight 4, the value passed on is max(9, 4) = 9.
            blockLight = MathU.Max(skyLight + SkyLightOffset, blockLight);
            return LightCalculationService.GetLight(skyLight, blockLight);
        }

        public void SetFogDistancesUnderWater(bool isWaterBreathing)
        {
            WaterBreathing = isWaterBreathing;
            // Outside water the flag is only stored; SetEnvironment uses it the next time the
            // camera enters water.
            if (_currentEnvironment == EnvironmentType.Water)
                _render.FogEndDistance = WaterBreathing ? 25 : 19;
        }

        public void SetFollowCamera(ITransform cameraTransform)
        {
            _cameraTransform = cameraTransform;
            _skyCameraController.SetFollowCamera(cameraTransform);
        }

        public void SetSkyCameraFieldOfView(int value)
        {
            _skyCameraController.SetFieldOfView(value);
        }

        public void ToggleWeatherState(pWeatherState weatherState)
        {
            WeatherController.SetWorldWeatherState(weatherState);
            // Any state other than CLEAR counts as weather.
            _isWeatherEnabled = weatherState != pWeatherState.CLEAR;
            SunController.SetActive(!_isWeatherEnabled);
            StarsController.SetActive(!_isWeatherEnabled);
            MoonController.SetActive(!_isWeatherEnabled);
        }

        public virtual void UpdateSettings()
        {
            if (_currentCloudsEnableValue != Options.EnableClouds)
            {
                // Clouds switch on only while the environment is air, whatever the option says.
                _cloudsController.SetActive(Options.EnableClouds && _currentEnvironment == EnvironmentType.Air);
                if (Options.EnableClouds)
                    _cloudsController.Color = GetCloudsColor();
                _currentCloudsEnableValue = Options.EnableClouds;
            }
            if (_currentFancyGraphicsValue != Options.FancyGraphics)
            {
                _currentFancyGraphicsValue = Options.FancyGraphics;
                LightCalculationService.SetFancyGraphics(_currentFancyGraphicsValue);
                // Clouds are rebuilt in place so the new volumetric setting reaches the existing
                // clouds.
                _cloudsController.BuildClouds(_currentFancyGraphicsValue);
            }
        }

        public virtual IList<IReleasable> Release()
        {
            // Dropping all subscribers first means no listener hears anything during teardown.
            SkyLightLevelChanged = null;
            Disable();
            // The Tick handler is removed only here, because Disable leaves it subscribed.
            TimeController.Tick -= TimeControllerOnTick;
            SunLightService.LightLevelChanged -= SunLightServiceOnLightLevelChanged;
            Obj.Destroy();
            // The caller releases the returned controllers, with SunLightService first in the
            // list. The fields are nulled so that this object no longer touches them.
            var releasableList = new List<IReleasable>() { (IReleasable)SunLightService };
            if (SunController != null) releasableList.Add((IReleasable)SunController);
            if (MoonController != null) releasableList.Add((IReleasable)MoonController);
            if (_skyCameraController != null) releasableList.Add((IReleasable)_skyCameraController);
            if (StarsController != null) releasableList.Add((IReleasable)StarsController);
            if (WeatherController != null)
            {
                releasableList.Add((IReleasable)WeatherController);
                WeatherController.WeatherChanged -= OnWeatherChanged;
                WeatherController = null;
            }
            SunController = null;
            MoonController = null;
            _skyCameraController = null;
            StarsController = null;
            SunLightService = null;
            return releasableList;
        }

        private void OnWeatherChanged(pWeatherState weatherState)
        {
            SunLightService.WeatherChanged(weatherState);
        }

        private void SunLightServiceOnLightLevelChanged()
        {
            // Listeners are notified only when UpdateLight says the change is large enough.
            if (UpdateLight())
                OnLightLevelChanged();
        }

        private void TimeControllerOnTick()
        {
            // Night means the night option is on, weather is active, or the sun ratio is negative.
            // The ratio is read before this tick's SunController.Update.
            var isNight = IsDisableNight || _isWeatherEnabled || SunController.Ratio < 0;
            SunController.Update();
            MoonController.Update();
            StarsController.Update();
            _cloudsController.Update();
            // The skybox shows only when the look radius allows it and no weather is active.
            bool isVisibleSkybox = _isVisibleSky && !_isWeatherEnabled;
            _skyCameraController.SetActiveSkybox(isVisibleSkybox);

            if (isVisibleSkybox)
            {
                // Обновляем цвет неба и позицию солнца на небе
                _render.SkyboxMaterial.SetColor("_SkyColor", GetSkyColor());
                if (!isNight)
                {
                    // During the day the DYNAMIC_SKY keyword is on and is fed the sun's glow color
                    // and direction; at night the keyword is turned off.
                    Shader.EnableKeyword(DynamicSkyShaderDirective);
                    Shader.SetGlobalColor("_ScatteringColor", SunController.GlowColor);
                    Shader.SetGlobalVector("_SunDir", SunController.LocalPosition.normalized);
                }
                else
                {
                    Shader.DisableKeyword(DynamicSkyShaderDirective);
                }
            }
        }

        protected float GetSkyBrightness(float lightOffset)
        {
            // offsetMap is 11, so brightness is (offset + 11) / 11, clamped to 0..1 with a floor
            // of 0.075. For example, 0 gives 1, -5.5 gives 0.5, and -11 or lower gives 0.075.
            var offsetMap = MathU.Abs(-11);
            lightOffset = (lightOffset + offsetMap)/offsetMap;
            return MathU.Max(0.075f, MathU.Clamp01(lightOffset));
        }

        protected void OnLightLevelChanged()
        {
            var handler = SkyLightLevelChanged;
            if (handler != null) handler();
        }

        /// <summary>
        /// Обновляет все что связано с параметром освещенности 
        /// </summary>        
        /// <returns>true, если скайлайт изменился достаточно, чтобы обновить чанки</returns>
        protected virtual bool UpdateLight()
        {
            SkyBrightness = GetSkyBrightness(SunLightService.LightOffset);
            // The night light map is used only when the offset is below zero and night vision is
            // off.
            var useNightMap = (SunLightService.LightOffset < 0) && !SunLightService.NightVision;
            LightCalculationService.UpdateLightMatrix(useNightMap);
            Shader.SetGlobalTexture(LightMapShaderField, useNightMap ? LightCalculationService.NightLightMap : LightCalculationService.DayLightMap);
            // Night vision forces the offset to 0. Shaders receive the offset divided by 15, so -6
            // becomes -0.4.
            SkyLightOffset = SunLightService.NightVision ? 0 : SunLightService.LightOffset;
            Shader.SetGlobalFloat(SkyLightOffsetShaderField, SkyLightOffset/15);

            Color32 fogColor = GetFogColor();
            // The background is left alone while renderers are off, so it stays black.
            if (_enableEnvironmentRenderers)
                _skyCameraController.BackgroundColor = fogColor;

            _cloudsController.Color = GetCloudsColor();
            _render.FogColor = fogColor;

            // Without fancy graphics a change is reported only when the offset moves more than 1
            // from the last reported value. From 0, an offset of -0.8 gives false, while -1.5
            // gives true and becomes the new reference.
            if (!_currentFancyGraphicsValue)
            {
                if (Math.Abs(SkyLightOffset - _prevSkyLightOffset) > 1)
                {
                    _prevSkyLightOffset = SkyLightOffset;
                    return true;
                }
                return false;
            }
            return true;
        }

        private Color32 GetCloudsColor()
        {
            // The environment tint is scaled by the light at full sky light (15). The alpha set to
            // 1 here is replaced by the clouds controller's own alpha.
            Color color = CloudsColors[(int)_currentEnvironment] * (Color)GetLight(15);
            color.a = 1;
            return color;
        }

        private static EnvironmentType GetEnvironment(byte blockId)
        {
            switch (blockId)
            {
                // Block ids map explicitly: 8 and 9 are water, 10 and 11 are lava, 90 is portal,
                // and every other id is air. GetEnvironment therefore never returns Unknown.
                case 8:
                case 9:
                    return EnvironmentType.Water;

                case 10:
                case 11:
                    return EnvironmentType.Lava;

                case 90:
                    return EnvironmentType.Portal;
            }
            return EnvironmentType.Air;
        }

        private Color32 GetFogColor()
        {
            // Multiplying a Color by a float also scales alpha, so alpha is set back to 1.
            Color color = FogColors[(int)_currentEnvironment] * SkyBrightness;
            color.a = 1;
            return color;
        }

        private Color GetSkyColor()
        {
            return SkyColor * SkyBrightness;
        }

        /// <summary>
        /// Устанавливает environment
        /// </summary>
        /// <param name="environmentType">Окружение</param>        
        private void SetEnvironment(EnvironmentType environmentType)
        {
            _currentEnvironment = environmentType;

            // Fog is always on with a start distance of 0; only the air case replaces the start
            // distance.
            _render.Fog = true;
            _render.FogStartDistance = 0;
            _render.FogColor = GetFogColor();
            _skyCameraController.BackgroundColor = GetFogColor();

            // Every sky part is hidden first, and the switch below turns back on what fits the new
            // environment.
            _cloudsController.SetActive(false);
            StarsController.SetVisible(false);
            MoonController.IsVisible = false;
            SunController.IsVisible = false;

            // Visibility is recalculated on each environment change, so a new look radius takes
            // effect on the next SetEnvironment.
            _isVisibleSky = (Options.ChunkletLookRadius >= MinSkyVisibleDistance);
            WeatherController.SetActive(true);

            switch (environmentType)
            {
                case EnvironmentType.Air:
                    SetFogDistancesAccordingToLookRadius(Options.ChunkletLookRadius);
                    _cloudsController.SetActive(Options.EnableClouds);
                    SunController.IsVisible = true;
                    StarsController.SetVisible(true);
                    MoonController.IsVisible = true;
                    _cloudsController.Color = GetCloudsColor();
                    break;

                case EnvironmentType.Water:
                    // Water breathing extends the visible distance from 19 to 25.
                    _render.FogEndDistance = WaterBreathing ? 25 : 19;
                    break;

                case EnvironmentType.Lava:
                    _render.FogEndDistance = 2;
                    break;

                case EnvironmentType.Portal:
                    _render.FogEndDistance = 1;
                    WeatherController.SetActive(false);
                    break;
                // Reached only when this method is called with a value GetEnvironment does not
                // produce, such as Unknown.
                default:
                    throw new ArgumentOutOfRangeException("environmentType");
            }
        }

        private void SetFogDistancesAccordingToLookRadius(int lookRadius)
        {
            // For a radius of 4, fog ends at 64 and starts at 32; for a radius of 3, it ends at 48
            // and starts at 24.
            _render.FogEndDistance = lookRadius*16;
            _render.FogStartDistance = lookRadius*16 - lookRadius/2f*16; // 8*r до 16*r
            _render.SkyboxMaterial.SetFloat("_FogGradient", lookRadius);
        }
    }
}
