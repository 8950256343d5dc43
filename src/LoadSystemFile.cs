/*
 * Loads data tables from JSON files on a background thread into per-table containers. Load
 * resolves the root to the download folder and starts a worker. For each item, the worker reads
 * the file at root plus item.url and builds one item.type object per array element. It sets
 * matching public properties through ParseJsonValue and stores the object under its id in
 * item.handle. Index counts finished files, so other code can poll it for progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using LitJson;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class LoadSystemFile : Singleton<LoadSystemFile>
{

    /// <summary>
    /// Set once and never cleared here, so a second Load on the singleton throws.
    /// </summary>
    private Thread _Thread;
    private int _Index;

    public int Index
    {
        get { return this._Index; }
        set { _Index = value; }
    }

    private string _RootPath = "";

    #region 构造函数

    private LoadSystemFile()
    {

    }

    #endregion

    #region public method

    public void Load(IEnumerable files)
    {

        if (this._Thread != null)
        {
            throw new Exception("已经在加载其他文件了");
        }


        // Passing false leaves out the protocol prefix, because the worker opens files with
        // File.OpenText, which needs a plain path. With _RootPath empty, this resolves to
        // s_downloadPath.
        _RootPath = Base.DownLoadReadPath(this._RootPath, false);
        // Binds to the Load(object) overload, and the files are handed over as the thread start
        // argument.
        _Thread = new Thread(Load);
        _Thread.Start(files);

    }

    #endregion

    #region private method

    private void Load(object files)
    {
        foreach (GameCache.LocalDataInitItem item in (files as IEnumerable))
        {
            var url = _RootPath + item.url;

            Debug.Log(url);
            var jsonStr = File.OpenText(url).ReadToEnd();

            var jsonList = JsonMapper.ToObject(jsonStr);

            var length = jsonList.Count;

            for (var i = 0; i < length; i++)
            {
                //通过字段解析json
                var newItem = System.Activator.CreateInstance(item.type);
                var jsonObj = jsonList[i];
                foreach (var str in jsonObj.Keys)
                {
                    // JSON keys are trimmed and matched to public instance properties. Keys with
                    // no matching property are skipped.
                    var proper = newItem.GetType().GetProperty(str.Trim(),
                        BindingFlags.Public | BindingFlags.Instance);
                    if (proper == null)
                    {
                        continue;
                    }

                    // A bad value is logged and that property keeps its default, while the rest of
                    // the row is still read.
                    try
                    {
                        proper.SetValue(newItem, ParseJsonValue(proper.PropertyType, jsonObj[str]), null);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log("exception : " + ex);
                        Debug.LogError("数据表 " + item.type + " 数据类型错误，字段名字为 : " + proper.Name + ",字段值为：" +
                                       jsonObj[str] + ",应该是这种类型：" + proper.PropertyType);
                    }


                }
                //加入监管器
                var key = Convert.ToInt32(jsonObj["id"].ToString().Trim());
                // Rows are keyed by their id field. A repeated id keeps the first row and only
                // logs the duplicate.
                if (!item.handle.Contains(key))
                {
                    item.handle.Add(key, newItem);
                }
                else
                {
                    UnityEngine.Debug.Log("重复的key: " + key);
                }
            }
            // Advances only after every row of the current file is stored.
            Index++;

        }
        Debug.Log("加载完成");

    }

    /// <summary>
    /// Same conversions as Base.ParseJsonValue, except that long and double are not handled and
    /// fall through to null.
    /// </summary>
    private object ParseJsonValue(Type type, JsonData data)
    {
        if (type == typeof(string))
        {
            return data.ToString();
        }
        if (type == typeof(int))
        {
            return int.Parse(data.ToString());
        }
        if (type == typeof(float))
        {
            return float.Parse(data.ToString());
        }
        if (type == typeof(List<int>))
        {
            //单个没有分隔符数据
            if (data.ToString() == "0")
            {
                return new List<int>();
            }

            var strs = data.ToString().Split('|');
            var list = new List<int>();
            foreach (var str in strs)
            {
                list.Add(Convert.ToInt32(str));
            }
            return list;
        }
        if (type == typeof(List<string>))
        {
            //单个没有分隔符数据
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
    #endregion
}
