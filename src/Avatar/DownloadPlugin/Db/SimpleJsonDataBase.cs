/*
 * Stores documents as JSON through Newtonsoft.Json by overriding the SimpleFileDatabase
 * serialization hooks, and OutputIndent chooses indented or compact text.
 */
using System;
using Newtonsoft.Json;

namespace Avatar.DownloadPlugin.Db
{
    public sealed class SimpleJsonDataBase : SimpleFileDatabase
    {
        public SimpleJsonDataBase(string directory) : base(directory)
        {
            FileExtension = "json";
        }

        protected override string Serialize(object value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            var setting = JsonConvert.SerializeObject(value, OutputIndent ? Formatting.Indented : Formatting.None);
            return setting;
        }

        protected override TDocument Deserialize<TDocument>(string data)
        {
            // Empty text, not just null, throws ArgumentNullException, so a blank stored file is
            // rejected.
            if (string.IsNullOrEmpty(data))
                throw new ArgumentNullException(nameof(data));

            return JsonConvert.DeserializeObject<TDocument>(data);
        }
    }
}
