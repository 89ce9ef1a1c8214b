// Stand-in for the platform's store of Application.Properties: one file in Phone.PropertiesFolder,
// written with the values' types (string, bool, int) so that they read back as they were stored.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
    internal class PropertiesFile : IDeserializer
    {
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        private static string FilePath => Path.Combine(Phone.PropertiesFolder, "properties.xml");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(FilePath))
                return Task.FromResult<IDictionary<string, object>>(null);
            using (var stream = File.OpenRead(FilePath))
                return Task.FromResult<IDictionary<string, object>>((Dictionary<string, object>)serializer.ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(Phone.PropertiesFolder);
            using (var stream = File.Create(FilePath))
                serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }
}
