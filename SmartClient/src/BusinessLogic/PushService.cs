namespace SmartClient.BusinessLogic
{
    /// <summary>
    /// Push service the platform is set up for (<see cref="Helper.PushService"/>); SessionManager sends it to the server
    /// as the notification service of the device token.
    /// </summary>
    public enum PushService
    {
        /// <summary>
        /// No push configuration: the server sends no push notifications.
        /// </summary>
        None,

        /// <summary>
        /// Apple push notification service, sandbox (development builds).
        /// </summary>
        ApnsSandbox,

        /// <summary>
        /// Apple push notification service, production.
        /// </summary>
        ApnsProductive,

        /// <summary>
        /// Firebase cloud messaging (Android).
        /// </summary>
        FCM
    }
}
