/*
 * Maps file system paths under a Resources folder to paths relative to it, and lists the prefabs
 * of one directory by that relative path.
 */
namespace Avatar
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public static class AvAssetUtils
    {
        private const string ResourcesName = "Resources";

        public static Dictionary<string, string> FindResDirList(string avatarPath)
        {
            if (!Directory.Exists(avatarPath))
            {
                // Returns null, not an empty dictionary, when the directory is missing.
                return null;
            }
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            DirectoryInfo info = new DirectoryInfo(avatarPath);
            FileInfo[] files = info.GetFiles();
            string resDir = FindResDir(info.FullName);
            int index = 0;
            while (index < files.Length)
            {
                FileInfo file = files[index];
                if (file.Name.EndsWith("prefab"))
                {
                    // The key is the name up to the first dot, so "a.prefab" and "a.b.prefab" both
                    // give "a", and Add throws on the second.
                    string key = file.Name.Split(new char[] { '.' })[0];
                    dictionary.Add(key, resDir + "/" + key);
                }
                index += 1;
            }
            return dictionary;
        }

        public static string FindResFile(string path)
        {
            return FindResDir(path).Split(new char[] { '.' })[0];
        }

        public static string FindResDir(string path)
        {
            // Skips "Resources" and one separator: "Assets/Resources/Avatar/Body" gives start
            // 7+9+1=17 and returns "Avatar/Body".
            int startIndex = (path.IndexOf(ResourcesName, StringComparison.Ordinal) + ResourcesName.Length) + 1;
            int length = path.Length - startIndex;
            return path.Substring(startIndex, length);
        }
    }
}
