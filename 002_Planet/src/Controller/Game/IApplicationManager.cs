namespace Planet.Controller.Game
{
	/// <summary>
	/// Application-level transitions. Play's skipUpdateCheck defaults to false and userInfo to
	/// null, so a plain Play(mode) keeps the update check.
	/// </summary>
	public interface IApplicationManager
	{
		/// <summary>
		/// Occurs when the game quits.
		/// </summary>
		event System.Action QuitGame;
		/// <summary>
		/// Occurs when server is select
		/// </summary>
		event System.Action SelectServer;

		/// <summary>
		/// Pauses or resumes the application.
		/// </summary>
		void PauseApplication(bool isPaused);
		/// <summary>
		/// Plays the specified game configuration mode.
		/// </summary>
		void Play(Model.View.GameConfiguration.GameConfigurationMode mode, bool skipUpdateCheck = false, Model.View.Friendship.UserInfo userInfo = null);
		/// <summary>
		/// Takes no arguments, so whatever the session needs has to be set on the manager before
		/// this call.
		/// </summary>
		void StartSession();
	}
}
