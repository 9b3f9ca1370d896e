using System;

namespace SeldeTra.Droid.NotificationsService
{
    /// <summary>
    /// A scheduled notification, carried as XML in the alarm's intent.
    /// </summary>
    [Serializable]
    public class LocalNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public int Id { get; set; }
        public int IconId { get; set; }
        public DateTime NotifyTime { get; set; }
    }
}
