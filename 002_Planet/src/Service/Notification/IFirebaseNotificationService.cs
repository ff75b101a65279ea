/*
 * Declares Firebase messaging setup: initialization, reading the sender id, and sending the FCM
 * token.
 */
namespace Planet.Service.Notification {
	public interface IFirebaseNotificationService {
		long GetSenderId();
		void Initialize();
		void SendFcmToken();
	}
}
