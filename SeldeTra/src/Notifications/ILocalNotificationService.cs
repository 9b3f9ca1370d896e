/*
 * Schedules a local notification with a title and body at a given time under an integer id, which
 * Cancel then uses to remove it.
 */
using System;
using SeldeTra.Notifications;

namespace SeldeTra.Notifications
{
    public interface ILocalNotificationService
    {
        void LocalNotification(string title, string body, int id, DateTime notifyTime);
        void Cancel(int id);
    }
}
