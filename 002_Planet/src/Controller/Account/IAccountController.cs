namespace Planet.Controller.Account
{
	public interface IAccountController
	{
		/// <summary>
		/// Occurs when quit game menu command happened.
		/// </summary>
		event System.Action QuitGame;

		/// <summary>
		/// Processes Logout.
		/// </summary>
		void ProcessLogout();
		void ProcessFBLogin();
		/// <summary>
		/// Processes MainMenu shown.
		/// </summary>
		void ProcessMainMenuShown();
		/// <summary>
		/// Sends the email register action.
		/// </summary>
		void SendEmailRegisterAction();
		/// <summary>
		/// Called when user trying to Login.
		/// </summary>
		void Login();
		/// <summary>
		/// sessionSecret is a long. ProcessRestoreSessionSucceeded takes it too, along with
		/// isOnMap.
		/// </summary>
		void ProcessLoginSucceeded(protocol.pUserAccount userAccountInfo, long sessionSecret);
		/// <summary>
		/// Sets up account for restored session
		/// </summary>
		void ProcessRestoreSessionSucceeded(protocol.pUserAccount userAccountInfo, bool isOnMap, long sessionSecret);
	}
}
