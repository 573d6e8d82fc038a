// Stands in for the Xamarin.Forms platform (what Forms.Init sets up on a phone): the main-thread
// dispatcher, named font sizes, the theme, the assemblies and the animation ticker, all of a text
// host with one UI thread.
using System;
using System.IO;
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

        public HostPlatformServices(UiLoop ui)
        {
            this.ui = ui;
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

        /// <summary>
        /// Only images from an address load through this; the app shows none.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("The app loads no images from an address.");
        }

        /// <summary>
        /// Only Application.Properties and the cache of images from an address use the store; the
        /// app uses neither.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("The app keeps nothing in the isolated store.");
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
        /// Neither the app nor Xamarin.Forms starts a timer.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            throw new NotSupportedException("The app starts no timer.");
        }
    }
}
