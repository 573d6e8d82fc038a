// Stands in for the platform's store of Application.Properties (Application.SavePropertiesAsync):
// one file in the app's isolated storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SmartClient.Host
{
    /// <summary>
    /// Reads and writes Application.Properties as a data contract file.
    /// </summary>
    public class HostDeserializer : IDeserializer
    {
        private const string propertyStoreFile = "PropertyStore.forms";

        /// <summary>
        /// Runs off the UI thread: Xamarin.Forms may wait for the result there.
        /// </summary>
        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            return Task.Run(() => deserializeProperties());
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            return Task.Run(() => serializeProperties(properties));
        }

        private static async Task<IDictionary<string, object>> deserializeProperties()
        {
            var store = Device.PlatformServices.GetUserStoreForApplication();
            if (!await store.GetFileExistsAsync(propertyStoreFile))
            {
                return null;
            }
            using (var stream = await store.OpenFileAsync(propertyStoreFile, FileMode.Open, FileAccess.Read))
            {
                return (IDictionary<string, object>)createSerializer().ReadObject(stream);
            }
        }

        private static async Task serializeProperties(IDictionary<string, object> properties)
        {
            var store = Device.PlatformServices.GetUserStoreForApplication();
            using (var stream = await store.OpenFileAsync(propertyStoreFile, FileMode.Create, FileAccess.Write))
            {
                createSerializer().WriteObject(stream, new Dictionary<string, object>(properties));
            }
        }

        private static DataContractSerializer createSerializer()
        {
            return new DataContractSerializer(typeof(Dictionary<string, object>));
        }
    }
}
