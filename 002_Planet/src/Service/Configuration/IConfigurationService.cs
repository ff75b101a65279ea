/*
 * Exposes the game configuration, both as a parsed object and as raw text, along with the server
 * and single-player survival mode. Modes and servers are looked up by integer id. The service
 * tracks a last played mode and a skip-main-menu flag. Download, mode images and the obtained
 * state each have a method or an event.
 */
using System;
using System.Collections.Generic;
using Planet.Model.View.GameConfiguration;

namespace Planet.Service.Configuration
{
	public interface IConfigurationService
	{
		event Action ConfigurationObtained;
		event Action ImagesUpdated;
		
		GameConfigurationServer Server { get; }
		GameConfigurationMode LastPlayedMode { get; }
		GameConfiguration Configuration { get; }
		string RawConfigurationText { get; }
		GameConfigurationMode SurvivalSingleplayerMode { get; }
		bool SkipMainMenu { get; }

		void DownloadConfiguration(string address);
		/// <summary>
		/// Lookups by mode id and by server id are separate; one server id can map to a list of
		/// several modes.
		/// </summary>
		GameConfigurationMode GetModeById(int id);
		List<GameConfigurationMode> GetModesByServerId(int id);
		bool HasServer(int id);
		void ResetSkipMainMenu();
		/// <summary>
		/// The two overloads set the last played mode either by id or by passing the mode object
		/// itself.
		/// </summary>
		void SetLastPlayedMode(int id);
		void SetLastPlayedMode(GameConfigurationMode gameConfigurationMode);
		void UpdateModeImages();
	}
}
