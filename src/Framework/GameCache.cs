/*
 * Loads downloaded JSON config tables into typed dictionaries on a background thread.
 * DynamicLoadingData records each ConfigInfo's file path, row type and target dictionary, raises a
 * pending-load counter, and starts one thread that reads the tables in order. The counter drops
 * when that thread ends, even on error, and IsFinshLoadConfig reports whether any load is still
 * pending. Each table's dictionary is locked while it is cleared and refilled, so readers that
 * lock the same dictionary never see a half-built table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LitJson;
using UnityEngine;

/// <summary>
/// 小游戏配置表缓存。配置表是下载下来的 json 文件（每个文件是一个对象数组，每个对象一行数据，
/// 以 "id" 为键），由 DynamicLoadingData 在后台线程读进各个字典；读完之前 IsFinshLoadConfig 返回 false。
/// </summary>
public class GameCache : MonoSingleton<GameCache>
{
    /// <summary>
    /// 一张要加载的表：url 是文件路径，type 是行的类型，handle 是存放结果的字典。
    /// </summary>
    public class LocalDataInitItem
    {
        public string url;
        public Type type;
        public IDictionary handle;
    }

    public Dictionary<int, NewGameConfig> NewGameConfigDataDic = new Dictionary<int, NewGameConfig>();

    public Dictionary<int, SnowballFightConfig> SnowballFightDataDic = new Dictionary<int, SnowballFightConfig>();

    public Dictionary<int, RunningAnimationEventConfig> RunningAnimationEventDataDic = new Dictionary<int, RunningAnimationEventConfig>();

    private int mLoadingCount;

    public bool IsFinshLoadConfig()
    {
        // CompareExchange with equal values is an atomic read, so counts written by other threads
        // are seen up to date. Overlapping DynamicLoadingData calls each add one, so this turns
        // true only after all of them end.
        return Interlocked.CompareExchange(ref mLoadingCount, 0, 0) == 0;
    }

    /// <summary>
    /// 在后台线程读取 configInfos 里的每张表；表里原有的数据先清掉。
    /// </summary>
    public void DynamicLoadingData(List<ConfigInfo> configInfos)
    {
        List<LocalDataInitItem> items = new List<LocalDataInitItem>();
        foreach (ConfigInfo info in configInfos)
        {
            // FilePath runs here on the calling thread, so each file is chosen once, before the
            // thread starts.
            items.Add(new LocalDataInitItem { url = info.FilePath(), type = info.type, handle = info.dataDic });
        }
        // The counter is raised before the thread starts, so IsFinshLoadConfig turns false
        // immediately rather than once the thread gets scheduled.
        Interlocked.Increment(ref mLoadingCount);
        Thread thread = new Thread(() =>
        {
            try
            {
                foreach (LocalDataInitItem item in items)
                {
                    LoadTable(item);
                }
            }
            catch (Exception e)
            {
                // An exception stops the remaining tables in this batch; tables loaded before the
                // failing one keep their new data.
                Debug.LogError("加载配置表出错: " + e);
            }
            finally
            {
                Interlocked.Decrement(ref mLoadingCount);
            }
        });
        // A background thread does not keep the process alive at exit.
        thread.IsBackground = true;
        thread.Start();
    }

    private static void LoadTable(LocalDataInitItem item)
    {
        // The whole file is parsed before the lock is taken, so a missing or malformed file throws
        // without clearing the existing rows.
        JsonData rows = JsonMapper.ToObject(File.ReadAllText(item.url));
        lock (item.handle)
        {
            item.handle.Clear();
            for (int i = 0; i < rows.Count; i++)
            {
                JsonData row = rows[i];
                object data = Activator.CreateInstance(item.type);
                foreach (string key in row.Keys)
                {
                    // JSON keys are matched to public properties by exact, case-sensitive name
                    // after trimming spaces. Keys with no writable property, and JSON nulls, are
                    // skipped and leave the property at its default.
                    var property = item.type.GetProperty(key.Trim());
                    if (property == null || !property.CanWrite || row[key] == null)
                    {
                        continue;
                    }
                    try
                    {
                        // A value that fails to convert is logged and skipped, so the row is still
                        // stored with that property left at its default.
                        property.SetValue(data, Base.ParseJsonValue(property.PropertyType, row[key]), null);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("数据表 " + item.type + " 字段 " + key + " 的值 " + row[key] + " 不是 " + property.PropertyType + ": " + e.Message);
                    }
                }
                // Each row's "id" text is trimmed and parsed as an int, so " 12 " becomes key 12.
                // A later row with the same id replaces an earlier one, and a non-numeric id
                // throws and ends the batch.
                item.handle[Convert.ToInt32(row["id"].ToString().Trim())] = data;
            }
        }
        Debug.Log("配置表加载完成: " + item.url);
    }
}

/// <summary>
/// DynamicLoadingData 的一张表：目录 path 下名为 name 的 json 文件，读成 type 类型的行放进 dataDic。
/// </summary>
public class ConfigInfo
{
    public string path;
    public string name;
    public IDictionary dataDic;
    public Type type;

    public ConfigInfo(string path, string name, IDictionary dataDic, Type type)
    {
        this.path = path;
        this.name = name;
        this.dataDic = dataDic;
        this.type = type;
    }

    /// <summary>
    /// 优先找 name.json，其次任何扩展名的 name.*，最后是不带扩展名的 name。
    /// </summary>
    public string FilePath()
    {
        string file = Path.Combine(path, name + ".json");
        // If the folder does not exist, the .json path is returned anyway, so the later read fails
        // instead of this method throwing.
        if (File.Exists(file) || !Directory.Exists(path))
        {
            return file;
        }
        string[] others = Directory.GetFiles(path, name + ".*");
        // With several name.* matches, the first one the file system lists is used, and that
        // listing order is not fixed.
        return others.Length > 0 ? others[0] : Path.Combine(path, name);
    }
}
