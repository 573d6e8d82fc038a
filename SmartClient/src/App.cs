using System;
using System.Threading;
using System.Threading.Tasks;
using SmartClient.BusinessLogic;
using SmartClient.UI;
using Xamarin.Forms;

namespace SmartClient
{
    /// <summary>
    /// The application. It is created on the UI thread by the platform, which has registered the
    /// platform services (IPlattformManager, IKilnAlarmNotificationManager) before.
    /// </summary>
    public class App : Application
    {
        #region Public Fields

        /// <summary>
        /// Background of the views that stay light whatever the theme.
        /// </summary>
        public static readonly Color LightBackgroundColor = Color.White;

        /// <summary>
        /// Text colour of the views that stay light whatever the theme.
        /// </summary>
        public static readonly Color LightTextColor = Color.Black;

        #endregion

        #region Public Constructors

        public App()
        {
            ScreenHelper.MainThreadId = Thread.CurrentThread.ManagedThreadId;

            AppDomain.CurrentDomain.UnhandledException += (sender, e) => SettingsManager.Instance.LogUnhandledException(e.ExceptionObject as Exception);
            TaskScheduler.UnobservedTaskException += (sender, e) => SettingsManager.Instance.LogUnobservedTaskException(e.Exception);

            // Nothing waits for the notification manager's initialization.
            MainPage = MainController.Instance.GetMainPage(null);
        }

        #endregion
    }
}
