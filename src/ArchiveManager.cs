/*
 * Keeps one archive as a JSON object in a file under URLMap.ArchiveUrl. The constructor loads or
 * creates the file, and the whole object stays in memory. Each mutating method changes that object
 * and then rewrites the entire file from it. GetThing and HasKey read only the in-memory copy and
 * never touch the disk.
 */
using System;
using System.IO;
using UnityEngine;

public class ArchiveManager : IArchiveManager
{
    private string archiveName;
    private string url;
    private JSONObject content;
    /// <summary>
    /// Only the keyed SetThing overload takes this lock, around both its change and its file write.
    /// </summary>
    private object lockedObject = new object();

	/// <summary>
	/// 构造
	/// </summary>
	/// <param name="_archiveName"></param>
	public ArchiveManager(string _archiveName) 
	{
        archiveName = _archiveName;
        url = URLMap.ArchiveUrl + archiveName;

        // A missing file is created and its stream closed at once, so later File.WriteAllText
        // calls can open it; memory starts as an empty object.
        if (!File.Exists(url))
        {
            File.Create(url).Close();
            content = new JSONObject();
        }
        else
        {
            string ss = File.ReadAllText(url);

            content = new JSONObject(ss);
        }
    }


	/// <summary>
	/// 删除存档
	/// </summary>
	public void DeleteAll()
    {
        // The file is emptied to an empty string rather than "{}", while memory is reset to an
        // empty object; the file holds JSON again only after the next write.
        File.WriteAllText(url, "");
        content = null;

        content = new JSONObject();
        Debug.Log("[" + archiveName + "] 存档删除成功");
	}

    public void DeleteKey(string key)
    {
        if (content != null)
        {
            // After removal, the remaining object is written out in full.
            content.RemoveField(key);
            File.WriteAllText(url, content.ToString());
            Debug.Log("[" + archiveName + "] 存档删除成功 : " + key);
        }
    }


    /// <summary>
    /// 是否存在 存档对象
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool HasKey(string key)
    {
        if (content == null)
            return false;

        return content.HasField(key);
    }

    /// <summary>
    /// 设置存档对象
    /// </summary>
    /// <param name="key"></param>
    public void SetThing(string key, JSONObject _content, bool isReplace)
    {
        lock (lockedObject)
        {
            // Absent keys are added. When the key exists and isReplace is true, it is overwritten.
            // Otherwise the new value is appended: an array grows by one, and a single value is
            // wrapped, e.g. stored "a":1 plus 2 gives "a":[1,2].
            if (content.HasField(key))
            {
                if (isReplace)
                {
                    content.SetField(key, _content);
                }
                else
                {
                    var saveLocalContent = content[key];
                    if (saveLocalContent.IsArray)
                    {
                        saveLocalContent.Add(_content);
                        content.SetField(key, saveLocalContent);
                    }
                    else
                    {
                        var msgListData = JSONObject.Create(JSONObject.Type.ARRAY);
                        msgListData.Add(saveLocalContent);
                        msgListData.Add(_content);
                        content.SetField(key, msgListData);
                    }
                }
            }
            else
            {
                content.AddField(key, _content);
            }

            // The whole archive is serialized on every call, so the write cost grows with the
            // total size, not with the change.
            File.WriteAllText(url, content.ToString());
            Debug.Log("[" + archiveName + "] 数据存档成功： " + key);
        }
    }


    /// <summary>
    /// This writes the given object to disk and makes it the in-memory content. The next
    /// keyed write rewrites the file from the in-memory copy.
    /// </summary>
    public void SetThing(JSONObject _content)
    {
        File.WriteAllText(url, _content.ToString());
        content = _content;
        Debug.Log("[" + archiveName + "] 数据存档成功");
    }

    /// <summary>
    /// 设置存档对象
    /// </summary>
    /// <param name="key"></param>
    public void SetThing(string key, string secondKey, JSONObject secondContent)
    {
        // Writes a nested value at content[key][secondKey]. If key is absent, a new object
        // {secondKey: secondContent} is created under it.
        if (content.HasField(key))
        {
            if (content[key].HasField(secondKey))
            {
                content[key][secondKey] = secondContent;
            }
            else
            {
                content[key].AddField(secondKey, secondContent);
            }
        }
        else
        {
            var a = new JSONObject();
            a.AddField(secondKey, secondContent);
            content.AddField(key, a);
        }

            File.WriteAllText(url, content.ToString());
            Debug.Log("[" + archiveName + "] 数据存档成功： " + key);
    }



    /// <summary>
    /// 获取存档对象
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>

    
    public JSONObject GetThing(string key = "")
	{
        // An empty key returns the live in-memory object itself, so edits made through it are
        // saved by the next write.
        if (key == "")
        {
            return content;
        }

        if (HasKey(key))
        {
            return content[key];
        }

        // Missing keys give null, not an empty object.
        return null;
	}
}
