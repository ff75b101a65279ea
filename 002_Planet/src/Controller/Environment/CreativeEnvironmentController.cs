/*
 * An environment controller variant in which the DisableNight option hides the sun, stars and moon
 * and switches off sun lighting. Enable applies the option after the base setup. UpdateSettings
 * reapplies it only when the option differs from the cached IsDisableNight, then recalculates
 * light and notifies listeners.
 */
using Planet.Model.Environment;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Service.Environment;
using Planet.Service.Map;
using Planet.Service.Tools;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.Controller.Environment
{
    public class CreativeEnvironmentController : EnvironmentController
    {
        public CreativeEnvironmentController(
            [Resource(
                 "Prefabs/Environment/Sky",
                 ScenePath = "ActiveGameObject",
                 Name = "Sky",
                 DontCreateDuplicates = true)] TestableGameObject obj,
            ISunLightService sunLightService,
            ILightCalculationService lightCalculationService,
            IEnvironmentControllersFactory environmentControllersFactory,
            IOptions options,
            IRender render,
            IToolsService toolsService,
            IMap map)
            : base(obj, sunLightService, lightCalculationService, environmentControllersFactory, options, render, toolsService, map)
        {
        }

        public override void Enable(ITransform cameraTransform)
        {
            base.Enable(cameraTransform);
            // This runs after base.Enable, which set these three from the weather state, so the
            // night option decides their final state. It also runs when the base call returned
            // early because the controller was already enabled.
            SunController.SetActive(!Options.DisableNight);
            StarsController.SetActive(!Options.DisableNight);
            MoonController.SetActive(!Options.DisableNight);

            if (!Options.DisableNight)
                SunLightService.Enable();
        }

        public override void UpdateSettings()
        {
            base.UpdateSettings();
            // IsDisableNight holds the last applied value, so the toggle work runs once for each
            // change of the option.
            if (IsDisableNight != Options.DisableNight)
            {
                MoonController.SetActive(!Options.DisableNight);
                StarsController.SetActive(!Options.DisableNight);
                SunController.SetActive(!Options.DisableNight);

                if (Options.DisableNight)
                    SunLightService.Disable();
                else
                    SunLightService.Enable();

                IsDisableNight = Options.DisableNight;
                // Light is recalculated and SkyLightLevelChanged is raised here, even when
                // UpdateLight would report only a small change.
                UpdateLight();
                OnLightLevelChanged();
            }
        }
    }
}
