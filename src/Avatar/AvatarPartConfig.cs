/*
 * Describes one asset bundle entry: a version string, the bundle file name, its manifest name and
 * the prefabs it holds. File paths are resolved against a parent directory passed in by the
 * caller.
 */
namespace Avatar
{
    using System.Collections.Generic;
    using System.IO;

    public class AvatarPartConfig
    {
        private string _v;
        private string _file;
        private string _manifest;
        private List<PrefabListData> _prefabList;

        /// <summary>
        /// Path.Combine returns file alone when it is a rooted path, ignoring parent.
        /// </summary>
        public string GetAssetBundlePath(string parent)
        {
            return Path.Combine(parent, this.file);
        }

        public string GetManifestFilePath(string parent)
        {
            return Path.Combine(parent, this.manifest);
        }

        public bool isValid(string parent)
        {
            // The empty check comes first so Path.Combine never sees a null file, which would
            // throw. The manifest plays no part in the result.
            return (!string.IsNullOrEmpty(this.file) && File.Exists(Path.Combine(parent, this.file)));
        }

        public string v
        {
            get
            {
                return this._v;
            }
            set
            {
                this._v = value;
            }
        }

        public string file
        {
            get
            {
                return this._file;
            }
            set
            {
                this._file = value;
            }
        }

        public string manifest
        {
            get
            {
                return this._manifest;
            }
            set
            {
                this._manifest = value;
            }
        }

        public List<PrefabListData> prefabList
        {
            get
            {
                return this._prefabList;
            }
            set
            {
                this._prefabList = value;
            }
        }
    }
}
