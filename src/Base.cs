/*
 * Resolves per-platform file locations and offers file, XML, JSON and reflection helpers. InitPath
 * fills the static path fields from Application.platform, and the path getters only join those
 * fields with a name, so InitPath has to run first. On an unlisted platform the fields stay null
 * and a getter returns just the name. ParseJsonValue turns a JsonData cell into a typed value for
 * a property setter.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public sealed class Base
{
    public static string s_protocol;
    public static string s_urlPackagePath;
    public static string s_downloadPath;
    public static string s_urlDownloadPath;

    public static void InitPath()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                s_protocol = "";
                s_urlPackagePath = s_protocol + Application.streamingAssetsPath + "/";
                s_downloadPath = Directory.GetCurrentDirectory() + "/StreamingAssets/";
                break;

            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                s_protocol = "file://";
                s_urlPackagePath = Application.streamingAssetsPath + "/";
                s_downloadPath = Directory.GetCurrentDirectory() + "/Assets/StreamingAssets/";
                break;

            case RuntimePlatform.Android:
                s_protocol = "file://";
                s_urlPackagePath = "jar:file://" + Application.dataPath + "!/assets/";
                s_downloadPath = Application.persistentDataPath + "/";
                break;

            case RuntimePlatform.IPhonePlayer:
                s_protocol = "file://";
                s_urlPackagePath = s_protocol + Application.dataPath + "/Raw/";
                s_downloadPath = Application.persistentDataPath + "/";
                break;

            default:
                break;
        }
    }

    public static string GetStreamingAssetsFullPath(string fileName)
    {
        return s_urlPackagePath + fileName;
    }

    /// <summary>
    /// Joins a relative name onto s_downloadPath after turning backslashes into forward slashes, so
    /// "cfg\item.json" becomes s_downloadPath + "cfg/item.json". An empty name returns the folder
    /// itself.
    /// </summary>
    public static string DownLoadWritePath(string _name = "")
    {
        if (_name != "")
        {
            _name = _name.Replace('\\', '/');
        }

        return s_downloadPath + _name;
    }

    public static string DownLoadReadPath(string _name = "", bool isAddHeadInfo = true)
    {
        string head = isAddHeadInfo ? s_protocol : "";

        string _path = DownLoadWritePath(_name);
        return head + _path;
    }


    /// <summary>
    /// FileMode.Truncate requires the file to exist already. Its content is replaced by the UTF-8
    /// XML of obj, serialized with obj's runtime type rather than T.
    /// </summary>
    public static void ObjectToXml<T>(string fileName, T obj)
    {
        Stream fs = new FileStream(fileName, FileMode.Truncate, FileAccess.ReadWrite);
        StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
        XmlSerializer xz = new XmlSerializer(obj.GetType());
        xz.Serialize(sw, obj);
        sw.Close();
        sw.Dispose();
        fs.Close();
        fs.Dispose();
    }

    public static T XmlToObjectWithFileName<T>(string fileName)
    {
        FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
        XmlSerializer xmlSer = new XmlSerializer(typeof(T));
        // DTDs are prohibited and no resolver is set, so a document carrying a DTD fails and no
        // external resource is fetched.
        var reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
        var obj = (T) xmlSer.Deserialize(reader);
        fs.Close();
        fs.Dispose();
        return obj;
    }

    public static T LoadJsonFromFile<T>(string fileName) where T : class
    {
        var sr = new StreamReader(fileName);
        if (sr == null)
        {
            return null;
        }
        string JPD_String;
        using (sr)
        {
            JPD_String = sr.ReadToEnd();
        }
        if (JPD_String.Length > 0)
        {
            return JsonMapper.ToObject<T>(JPD_String);
        }
        return null;
    }

    /// <summary>
    /// Copies the bytes into a memory stream and deserializes T from it. Any exception, including
    /// malformed XML, is logged and default(T) is returned.
    /// </summary>
    public static T XmlToObjectWithXmlData<T>(byte[] buf)
    {
        try
        {
            MemoryStream stream = new MemoryStream();
            stream.Write(buf, 0, buf.Length);
            stream.Position = 0;

            XmlSerializer xmlSer = new XmlSerializer(typeof(T));
            var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
            var obj = (T) xmlSer.Deserialize(reader);
            stream.Close();
            stream.Dispose();

            return obj;
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
        return default(T);
    }

    /// <summary>
    /// Empties the directory but keeps it: top-level files are deleted first, then each subfolder
    /// recursively. A missing directory also returns true. Only an exception returns false, after
    /// logging, and anything deleted before it stays deleted.
    /// </summary>
    public static bool DeleteDir(string strPath)
    {
        try
        {
            if (Directory.Exists(strPath))
            {
                var Folders = Directory.GetDirectories(strPath);
                var files = Directory.GetFiles(strPath);
                foreach (var file in files)
                {
                    File.Delete(file);
                }
                foreach (var folder in Folders)
                {
                    Directory.Delete(folder, true);
                }
            }
            return true;
        }
        catch (Exception ed)
        {
            Debug.Log(ed.ToString());
            return false;
        }
    }


    /// <summary>
    /// Fills a JsonData keyed by property name from obj's public instance properties whose values
    /// are int, string, bool, double or float. Other types and null values are skipped, and the
    /// method returns JsonData.ToString().
    /// </summary>
    public static string ObjectToLuaTable(object obj)
    {
        var jsonRes = new JsonData();
        var properties =
            obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
        if (properties != null)
        {
            foreach (var property in properties)
            {
                var value = property.GetValue(obj, null);
                if (value is int)
                {
                    jsonRes[property.Name] = (int) value;
                }
                else if (value is string)
                {
                    jsonRes[property.Name] = (string) value;
                }
                else if (value is bool)
                {
                    jsonRes[property.Name] = (bool) value;
                }
                else if (value is double)
                {
                    jsonRes[property.Name] = (double) value;
                }
                else if (value is float)
                {
                    jsonRes[property.Name] = (float) value;
                }
            }
        }

        return jsonRes.ToString();
    }

    /// <summary>
    /// Milliseconds elapsed since the Unix epoch in UTC, rounded to a long by Convert.ToInt64.
    /// </summary>
    public static long GetTimeStamp()
    {
        TimeSpan cha = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
        long t = Convert.ToInt64(cha.TotalMilliseconds);
        return t;
    }

    /// <summary>
    /// Converts one cell by its text for the target type. Strings and numbers go through Parse. A
    /// list takes a pipe-separated string, so "3|5|7" gives [3, 5, 7], and the exact text "0" means
    /// an empty list. Any other type returns null.
    /// </summary>
    public static object ParseJsonValue(Type type, JsonData data)
    {
        if (type == typeof(string))
        {
            return data.ToString();
        }
        if (type == typeof (int))
        {
            return int.Parse(data.ToString());
        }
        if (type == typeof (long))
        {
            return long.Parse(data.ToString());
        }
        if (type == typeof(float))
        {
            return float.Parse(data.ToString());
        }
        if (type == typeof(double))
        {
            return double.Parse(data.ToString());
        }
        if (type == typeof(List<int>))
        {
            if (data.ToString() == "0")
            {
                return new List<int>();
            }

            var strs = data.ToString().Split('|');
            var list = new List<int>();
            foreach (var str in strs)
            {
                // Convert.ToInt32 throws on a non-numeric part, so "1||2" fails on its empty
                // middle entry.
                list.Add(Convert.ToInt32(str));
            }
            return list;
        }

        if (type == typeof(List<string>))
        {
            if (data.ToString() == "0")
            {
                return new List<string>();
            }
            var strs = data.ToString().Split('|');
            var list = new List<string>();
            foreach (var str in strs)
            {
                list.Add(str);
            }
            return list;
        }

        return null;
    }
}
