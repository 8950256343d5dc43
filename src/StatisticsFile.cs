/*
 * Keeps an append-only text file of statistics records, one JSON object per line. The constructor
 * reuses the first .txt file found in the temp folder and counts its lines, or else names a new
 * file. Record appends a line and raises count, MoveToRecord moves the file into the statistics
 * folder, and FetchRecords wraps a file's lines in a JSON object with a data array.
 */
using System;
using System.Collections.Generic;
using System.IO;


using Newtonsoft.Json;

using UnityEngine;

public class StatisticsFile
{
    /// <summary>
    /// Number of records in the file: the existing lines counted at construction, plus one for each
    /// Record call.
    /// </summary>
    public int count = 0;
    private readonly string _filePath;
    private readonly FileInfo _fileInfo;
    public StatisticsFile()
    {
        var statisticsFolder = StatisticsUtil.StatisticsTempFolder;
        string fileName = null;
        bool exist = false;
        if (Directory.Exists(statisticsFolder))
        {
            DirectoryInfo statistics = new DirectoryInfo(statisticsFolder);
            FileInfo[] finfo = statistics.GetFiles("*", SearchOption.TopDirectoryOnly);
            Debug.Log(finfo.Length);
            for (int i = 0; i < finfo.Length; i++)
            {
                // Only the first .txt file in directory order is reused, and other files are
                // ignored.
                if(finfo[i].Name.EndsWith(".txt"))
                {
                    Debug.Log("Name:" + finfo[i].Name);
                    fileName = finfo[i].Name;
                    exist = true;
                    break;
                }
            }
        }

        if(!exist)
        {
            fileName = StatisticsUtil.FileName()+".txt";
        }

        // The path is a plain concatenation, so the folder string must end with a separator.
        _filePath = statisticsFolder + fileName;
        _fileInfo = new FileInfo(_filePath);

        if (exist)
        {
            StreamReader sr = _fileInfo.OpenText();
            while((sr.ReadLine())!=null)
            {
                count++;
            }

            sr.Close();
            sr.Dispose();
        }
    }
    /// <summary>
    /// 记录
    /// </summary>
    /// <param name="model"></param>
    public void Record(StatisticsModel model)
    {
        string json = JsonUtility.ToJson(model);
        StreamWriter sw;
        // The file is created on the first write, and CreateText needs the folder to exist
        // already.
        if (!File.Exists(_filePath))
        {
            sw = this._fileInfo.CreateText();
        }
        else
        {
            sw = _fileInfo.AppendText();
        }
        sw.WriteLine(json); 
        sw.Close();
        sw.Dispose();

        count++;
    }
    /// <summary>
    /// 文件移动
    /// </summary>
    public void MoveToRecord()
    {
        // Any failure, such as a file of the same name already at the target, is swallowed and the
        // file stays where it is.
        try
        {
            string targetPath = StatisticsUtil.StatisticsFolder + _fileInfo.Name;
            FileInfo targetFileInfo = new FileInfo(targetPath);
            if (this._fileInfo.Exists)
            {
                this._fileInfo.MoveTo(targetPath);
            }
        }
        catch (Exception)
        {

        }
    }
    public static string FetchRecords(string filePath)
    {
        FileInfo fileInfo = new FileInfo(filePath);

        List<string> list = new List<string>();
        StreamReader sr = fileInfo.OpenText();
        string line = "";
        while ((line = sr.ReadLine()) != null)
        {
            list.Add(line);
        }

        sr.Close();
        sr.Dispose();

        // Each line is kept as a string, so lines a and b become {"data":["a","b"]} with the
        // records escaped as strings rather than nested objects.
        var data = JsonConvert.SerializeObject(list);
        data = "{\"data\":" + data + "}"; 
        Debug.Log("读取：<color=green>" + data + "</color>");

        return data;
    }
}
