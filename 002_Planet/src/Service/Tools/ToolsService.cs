/*
 * Holds services that depend on the game mode, each created by a factory keyed with the mode's
 * name: a protocol settings updater, a coordinate offset service, and a time controller kept in a
 * static field shared by all instances. The constructor initializes for multiplayer. Initialize
 * recreates the settings updater on every call, but it swaps the other two only when the mode
 * differs from the current one, and it releases the previous instances to their factories. The
 * getters for the coordinate service and the time controller throw until these exist.
 */
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Map;
using protocol;
using System;
using Planet.Tools;
using Zenjector.Interface;

namespace Planet.Service.Tools
{
	public class ToolsService : IToolsService
	{
		public event Action ProtocolSettingsInitialized;

		public IApplicationStateManager ApplicationStateManager { get; }

		public ICoordinatesOffsetService CoordinatesOffsetService
		{
			get
			{
				if(_coordinatesOffsetService == null)
				{
					throw new NullReferenceException("Try to get CoordinatesOffsetService before initialize it");
				}
				return _coordinatesOffsetService;
			}
			private set
			{
				// Assigning the instance already held does nothing, so it is not released while
				// still in use.
				if(value.Equals(_coordinatesOffsetService))
				{
					return;
				}

				if (_coordinatesOffsetService != null)
				{
					_coordinateOffsetServiceFactory.Release(_coordinatesOffsetService);
				}

				_coordinatesOffsetService = value;
			}
		}
		public GameMode GameMode { get; private set; }
		public bool IsSingleplayerMode => GameMode == GameMode.Singleplayer;
		public ISetupProtocolSettings SetupProtocolSettings => _setupProtocolSettingsUpdater.ProtocolSettings;
		public ITimeController TimeController => GetTimeController();

		private readonly IGenericFactory<ICoordinatesOffsetService> _coordinateOffsetServiceFactory;
		private readonly IGenericFactory<ISetupProtocolSettingsUpdater> _setupProtocolSettingsUpdaterFactory;
		private ICoordinatesOffsetService _coordinatesOffsetService;
		private ISetupProtocolSettingsUpdater _setupProtocolSettingsUpdater;

		/// <summary>
		/// Because this field is static, GetTimeController works without an instance, and every
		/// ToolsService sees the last controller created.
		/// </summary>
		static private ITimeController _timeController;

		private readonly IGenericFactory<ITimeController> _timeControllerFactory;

		public ToolsService(
			IGenericFactory<ISetupProtocolSettingsUpdater> setupProtocolSettingsUpdaterFactory,
			IGenericFactory<ICoordinatesOffsetService> coordinateOffsetServiceFactory,
			IGenericFactory<ITimeController> timeControllerFactory,
			IApplicationStateManager applicationStateManager)
		{
			_setupProtocolSettingsUpdaterFactory = setupProtocolSettingsUpdaterFactory;
			_coordinateOffsetServiceFactory = coordinateOffsetServiceFactory;
			_timeControllerFactory = timeControllerFactory;
			ApplicationStateManager = applicationStateManager;

			Initialize(GameMode.Multiplayer);
		}

		static public ITimeController GetTimeController()
		{
			if(_timeController == null)
			{
				throw new NullReferenceException("Trying to get TimeController before initializing it");
			}

			return _timeController;
		}


		public void Initialize(GameMode gameMode)
		{
			// Settings are set up first, so in singleplayer ProtocolSettingsInitialized fires
			// while the previous mode's coordinate service and time controller are still in place.
			InitializeProtocolSettings(gameMode);

			if(GameMode != gameMode)
			{
				CoordinatesOffsetService = _coordinateOffsetServiceFactory.Create(gameMode.ToString());
				CreateTimeControllers(gameMode);

				SLogger.Log(SLogger.LogComponents.Tools, () => $"ToolsService was initialized for: {gameMode}");
			}
			
			// The mode is recorded after the comparison, so the check above compares against the
			// old mode.
			GameMode = gameMode;
		}

		public void InitializeProtocolSettings(pProtocolSettings protocolSettings, bool forceMultiplayer = false)
		{
			// This only swaps the settings updater for a multiplayer one; GameMode and the other
			// services keep their current mode.
			if(forceMultiplayer)
			{
				InitializeProtocolSettings(GameMode.Multiplayer);
			}

			_setupProtocolSettingsUpdater.Update(protocolSettings);

			OnProtocolSettingsReinitialized();
		}

		private void CreateTimeControllers(GameMode gameMode)
		{
			// The old controller is released and the static field is set to null before the
			// replacement is created.
			ReleaseTimeControllers();
			_timeController = _timeControllerFactory.Create(gameMode.ToString());
		}

		private void InitializeProtocolSettings(GameMode gameMode)
		{
			_setupProtocolSettingsUpdater = _setupProtocolSettingsUpdaterFactory.Create(gameMode.ToString());

			if (gameMode == GameMode.Singleplayer)
			{
				// Singleplayer gets fixed nickname limits of 6 to 32 through the public overload,
				// which also raises ProtocolSettingsInitialized.
				InitializeProtocolSettings(new pProtocolSettings()
				{
					min_nickname_length = 6,
					max_nickname_length = 32
				});
			}
		}

		private void OnProtocolSettingsReinitialized()
		{
			ProtocolSettingsInitialized?.Invoke();
		}

		private void ReleaseTimeControllers()
		{
			if(_timeController != null)
			{
				_timeControllerFactory.Release(_timeController);
				_timeController = null;
			}
		}
	}
}
