// Stands in for the phone's launcher and the app's platform head: the program's start. It picks the
// app's data folder, sets up the platform, loads the app and runs the text screen on standard
// input and output.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace SmartClient.Host
{
    /// <summary>
    /// SmartClient.Host [--data DIR]: runs the app with DIR (or $SMARTCLIENT_DATA) as its personal
    /// folder, where it keeps its settings and log databases; a new folder is a fresh install.
    /// Reads one command a line from standard input (see TextScreen) until "quit" or the end; a line
    /// starting with # is a comment.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var dataFolder = getDataFolder(args);
            if (dataFolder != null)
            {
                dataFolder = Path.GetFullPath(dataFolder);
                Directory.CreateDirectory(dataFolder);
                if (!isPersonalFolder(dataFolder))
                {
                    return restartWithHome(dataFolder, args);
                }
            }

            // Page refreshes and demo managers block pool threads; new ones must not wait.
            ThreadPool.SetMinThreads(64, 64);
            HostPlatform.Init();
            HostPlatform.LoadApplication(() => new App());

            var screen = new TextScreen();
            var echoCommands = Console.IsInputRedirected;
            Console.WriteLine(screen.Send(string.Empty));

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (echoCommands)
                {
                    Console.WriteLine("> " + line);
                }
                if (line.Trim().Equals("quit", StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
                if (line.TrimStart().StartsWith("#"))
                {
                    continue;
                }

                Console.WriteLine(screen.Send(line));
            }
            HostPlatform.CloseApplication();
            // As on a phone, closing the app ends its process, and the app's own threads (the alarm
            // poll) with it.
            Environment.Exit(0);
            return 0;
        }

        private static string getDataFolder(string[] args)
        {
            var index = Array.IndexOf(args, "--data");
            if (index >= 0 && index + 1 < args.Length)
            {
                return args[index + 1];
            }
            var fromEnvironment = Environment.GetEnvironmentVariable("SMARTCLIENT_DATA");
            return string.IsNullOrEmpty(fromEnvironment) ? null : fromEnvironment;
        }

        private static bool isPersonalFolder(string folder)
        {
            var personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return string.Equals(Path.GetFullPath(personal).TrimEnd('/', '\\'), folder.TrimEnd('/', '\\'), StringComparison.Ordinal);
        }

        /// <summary>
        /// Mono reads HOME (the personal folder) once when it starts, so the program starts itself
        /// again with HOME set to the data folder and passes on its exit code.
        /// </summary>
        private static int restartWithHome(string dataFolder, string[] args)
        {
            var runtime = Process.GetCurrentProcess().MainModule.FileName;
            var arguments = new[] { Assembly.GetEntryAssembly().Location }.Concat(args).Select(quote);
            var startInfo = new ProcessStartInfo(runtime, string.Join(" ", arguments)) { UseShellExecute = false };
            startInfo.EnvironmentVariables["HOME"] = dataFolder;
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static string quote(string argument)
        {
            return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
