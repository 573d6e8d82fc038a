// Stands in for the phone's per-app isolated storage (Xamarin.Forms keeps its image cache and
// Application.Properties there): a folder below the app's data folder.
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace SmartClient.Host
{
    /// <summary>
    /// Isolated storage over a plain folder; paths are relative to it.
    /// </summary>
    public class HostIsolatedStorageFile : IIsolatedStorageFile
    {
        private readonly string root;

        public HostIsolatedStorageFile(string root)
        {
            this.root = root;
            Directory.CreateDirectory(root);
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(getFullPath(path));
            return Task.FromResult(true);
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(getFullPath(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(getFullPath(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(getFullPath(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return Task.FromResult<Stream>(new FileStream(getFullPath(path), mode, access));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(getFullPath(path), mode, access, share));
        }

        private string getFullPath(string path)
        {
            return Path.Combine(root, path);
        }
    }
}
