namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Specifies the small icon associated with a notification.
    /// </summary>
    public enum NotificationIcon
    {
        /// <summary>
        /// Bell icon.
        /// </summary>
        Bell,
        /// <summary>
        /// Clock icon.
        /// </summary>
        Clock,
        /// <summary>
        /// Event icon.
        /// </summary>
        Event,
        /// <summary>
        /// Heart icon.
        /// </summary>
        Heart,
        /// <summary>
        /// Message icon.
        /// </summary>
        Message,
        /// <summary>
        /// Star icon.
        /// </summary>
        Star
    }
}
