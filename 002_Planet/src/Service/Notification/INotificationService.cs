/*
 * Schedules a notification message at an int time value, and clears notifications.
 */
namespace Planet.Service.Notification {
    public interface INotificationService {
        void ClearNotifications();
        void ScheduleNotification(string message, int time);
    }
}
