// Stands in for the Xamarin.Forms platform (what Forms.Init sets up on a phone): the main-thread
// dispatcher, timers, named font sizes, the theme, the assemblies, the isolated store and the
// animation ticker, all of a text host with one UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SmartClient.Host
{
    /// <summary>
    /// Device.PlatformServices of the host: everything runs on the host's UI loop.
    /// </summary>
    public class HostPlatformServices : IPlatformServices
    {
        private readonly UiLoop ui;
        private readonly string isolatedStorageFolder;
        // Running timers are kept here: a timer nobody refers to may be collected.
        private readonly HashSet<Timer> timers = new HashSet<Timer>();

        public HostPlatformServices(UiLoop ui, string isolatedStorageFolder)
        {
            this.ui = ui;
            this.isolatedStorageFolder = isolatedStorageFolder;
        }

        public bool IsInvokeRequired => !ui.IsOnUiThread;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>
        /// The app shows the Android variants (settings icon, native language names).
        /// </summary>
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            ui.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new HostTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var sb = new StringBuilder();
                foreach (var b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Plain font sizes in device-independent units.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Medium:
                case NamedSize.Body:
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Header:
                    return 14;
                case NamedSize.Title:
                    return 24;
                default:
                    return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        /// <summary>
        /// Nothing is drawn, so native views have no size.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(Size.Zero);
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new WebClient())
            using (cancellationToken.Register(client.CancelAsync))
            {
                var data = await client.DownloadDataTaskAsync(uri);
                return new MemoryStream(data);
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new HostIsolatedStorageFile(isolatedStorageFolder);
        }

        /// <summary>
        /// There is no browser: the address is printed.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            HostOutput.Write("[open] " + uri);
        }

        public void QuitApplication()
        {
            HostOutput.Write("[quit] The app asked to quit.");
        }

        /// <summary>
        /// The callback runs on the UI thread after each interval for as long as it returns true.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var timer = (Timer)null;
            timer = new Timer(state => ui.Post(() =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    lock (timers)
                    {
                        timers.Remove(timer);
                    }
                    timer.Dispose();
                }
            }), null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            lock (timers)
            {
                timers.Add(timer);
            }
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }
    }
}
