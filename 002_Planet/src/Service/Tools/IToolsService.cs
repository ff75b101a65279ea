/*
 * Bundles game-wide helpers behind one Game-context service: application state, coordinate
 * offsets, the time controller and protocol settings. Initialize takes the GameMode.
 * InitializeProtocolSettings takes a pProtocolSettings message, with forceMultiplayer defaulting
 * to false.
 */
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Map;
using Planet.Tools;
using protocol;
using System;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.Tools
{
    [WhereContext(ProjectContext.Game)]
    [Wrappable]
    public interface IToolsService
    {
        event Action ProtocolSettingsInitialized;

        IApplicationStateManager ApplicationStateManager { get; }

        ICoordinatesOffsetService CoordinatesOffsetService { get; }

        GameMode GameMode { get; }

        bool IsSingleplayerMode { get; }

        ISetupProtocolSettings SetupProtocolSettings { get; }

        ITimeController TimeController { get; }

        void Initialize(GameMode gameMode);

        void InitializeProtocolSettings(pProtocolSettings protocolSettings, bool forceMultiplayer = false);
    }
}
