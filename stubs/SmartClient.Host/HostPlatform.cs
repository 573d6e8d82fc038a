// Stands in for a phone's platform head (what Forms.Init, LoadApplication and the page renderers
// do there): it sets up Xamarin.Forms, registers the platform services, loads the app on the UI
// thread, lets pages show dialogs, sends the lifecycle events of the page that is visible and
// hands on the hardware back button.
using System;
using System.Globalization;
using System.Linq;
using SmartClient.BusinessLogic.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SmartClient.Host
{
    /// <summary>
    /// The host's platform: one per process (Xamarin.Forms keeps Device, DependencyService and
    /// MessagingCenter once per process). The host program and the tests use it alike.
    /// </summary>
    public static class HostPlatform
    {
        private static bool isClosed;
        private static Page visibleRoot;
        private static Page visiblePage;

        /// <summary>
        /// The UI thread.
        /// </summary>
        public static UiLoop Ui { get; private set; }

        /// <summary>
        /// The open alerts and action sheets.
        /// </summary>
        public static HostDialogs Dialogs { get; private set; }

        /// <summary>
        /// Sets up Xamarin.Forms and the platform services once; later calls do nothing. The app's
        /// folder is the personal folder (HOME), where the app keeps its databases.
        /// </summary>
        public static void Init()
        {
            if (Ui != null)
            {
                return;
            }

            // A phone always has a locale: without one (no LANG) the host's phone speaks en-US.
            if (CultureInfo.CurrentCulture.Equals(CultureInfo.InvariantCulture))
            {
                var culture = new CultureInfo("en-US");
                CultureInfo.DefaultThreadCurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
                CultureInfo.CurrentCulture = culture;
                CultureInfo.CurrentUICulture = culture;
            }

            var dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            Ui = new UiLoop();
            Ui.ActionFailed += onActionFailed;
            Ui.AfterAction += updateVisiblePage;

            Device.PlatformServices = new HostPlatformServices(Ui);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HostSystemResourcesProvider>();
            DependencyService.RegisterSingleton<IPlattformManager>(new HostPlattformManager(Ui, dataFolder));
            DependencyService.RegisterSingleton<IKilnAlarmNotificationManager>(new HostKilnAlarmNotificationManager());
            Dialogs = new HostDialogs();
        }

        /// <summary>
        /// Creates the application on the UI thread and starts it, as a phone's activity does. An
        /// application loaded before is closed first: its visible page disappears.
        /// </summary>
        public static void LoadApplication(Func<Application> createApplication)
        {
            CloseApplication();
            Ui.Invoke(() =>
            {
                isClosed = false;
                var application = createApplication();
                Application.Current = application;
                application.SendStart();
            });
        }

        /// <summary>
        /// Closes the app's window: its open dialogs go, its visible page disappears (so its
        /// refresh stops), and the host waits until the app is idle.
        /// </summary>
        public static void CloseApplication()
        {
            Ui.Invoke(() =>
            {
                isClosed = true;
                Dialogs.CloseAll();
                visibleRoot?.SendDisappearing();
                visibleRoot = null;
                visiblePage = null;
            });
            WaitIdle();
        }

        /// <summary>
        /// The page the user sees: the current page of the top modal page, else of the main page.
        /// Read it on the UI thread.
        /// </summary>
        public static Page GetVisiblePage()
        {
            var root = getVisibleRoot();
            return root == null ? null : getCurrentPage(root);
        }

        /// <summary>
        /// The hardware back button: the top page decides (a navigation page pops, a modal page
        /// closes). Returns false when nothing handled it (a phone would leave the app). Call it
        /// on the UI thread.
        /// </summary>
        public static bool SendBackButtonPressed()
        {
            var root = getVisibleRoot();
            return root != null && root.SendBackButtonPressed();
        }

        /// <summary>
        /// Runs the action on the UI thread and waits until the app is idle again.
        /// </summary>
        public static void RunAndWait(Action action)
        {
            Ui.Invoke(action);
            WaitIdle();
        }

        /// <summary>
        /// Waits until nothing is queued or running on the UI thread, no progress dialog and no page
        /// refresh is running (for at most a minute). Returns false on timeout.
        /// </summary>
        public static bool WaitIdle()
        {
            return Ui.WaitIdle(TimeSpan.FromMilliseconds(300), TimeSpan.FromMinutes(1));
        }

        private static Page getVisibleRoot()
        {
            var mainPage = Application.Current?.MainPage;
            if (mainPage == null)
            {
                return null;
            }
            return mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage;
        }

        private static Page getCurrentPage(Page page)
        {
            var container = page as IPageContainer<Page>;
            if (container?.CurrentPage == null || container.CurrentPage == page)
            {
                return page;
            }
            return getCurrentPage(container.CurrentPage);
        }

        private static void onActionFailed(Exception ex)
        {
            HostOutput.Write("[error] Unhandled exception on the UI thread: " + ex);
        }

        /// <summary>
        /// Runs after each action on the UI thread. Pages get the platform (so their dialogs show),
        /// and when another page became visible the old one disappears and the new one appears,
        /// as the renderers of a phone do.
        /// </summary>
        private static void updateVisiblePage()
        {
            for (var i = 0; i < 10; i++)
            {
                var application = Application.Current;
                if (isClosed || application?.MainPage == null)
                {
                    return;
                }
                enablePlatform(application.MainPage);
                foreach (var modalPage in application.MainPage.Navigation.ModalStack)
                {
                    enablePlatform(modalPage);
                }

                var root = getVisibleRoot();
                var page = getCurrentPage(root);
                if (root == visibleRoot && page == visiblePage)
                {
                    return;
                }

                var oldRoot = visibleRoot;
                var oldPage = visiblePage;
                visibleRoot = root;
                visiblePage = page;
                if (root != oldRoot)
                {
                    oldRoot?.SendDisappearing();
                    root.SendAppearing();
                }
                else
                {
                    oldPage?.SendDisappearing();
                    page.SendAppearing();
                }
            }
        }

        private static void enablePlatform(Page page)
        {
            if (!page.IsPlatformEnabled)
            {
                page.IsPlatformEnabled = true;
            }
            var navigationPage = page as NavigationPage;
            if (navigationPage != null)
            {
                foreach (var child in navigationPage.Navigation.NavigationStack)
                {
                    enablePlatform(child);
                }
            }
        }
    }
}
