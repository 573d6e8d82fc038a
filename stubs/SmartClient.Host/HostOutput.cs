// Stands in for what a phone shows outside the app's pages (the progress spinner, the status-bar
// notification, the mail composer, the browser): here these become lines of text.
using System.Collections.Generic;

namespace SmartClient.Host
{
    /// <summary>
    /// Lines the platform has to tell the user besides the page (progress messages, notifications,
    /// where the log was written). The text screen prints them before the next page.
    /// </summary>
    public static class HostOutput
    {
        private static readonly object locker = new object();
        private static readonly List<string> lines = new List<string>();

        public static void Write(string line)
        {
            lock (locker)
            {
                lines.Add(line);
            }
        }

        /// <summary>
        /// Returns the lines written since the last call and forgets them.
        /// </summary>
        public static List<string> TakeAll()
        {
            lock (locker)
            {
                var taken = new List<string>(lines);
                lines.Clear();
                return taken;
            }
        }
    }
}
