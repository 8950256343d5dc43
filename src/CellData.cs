/*
 * Holds one grid cell: its type, an integer value and its list of mark records, with helpers that
 * read the first record's location and the record count without failing on a null list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 单元格数据
/// </summary>
public class CellData
{
    /// <summary>
    /// 插旗记录
    /// </summary>
    public List<MarkData> users { get; set; }

    /// <summary>
    /// 单元格类型
    /// </summary>
    public MineData.RoundMarkType type { get; set; }

    /// <summary>
    /// 值
    /// </summary>
    public int value { get; set; }

    public CellData()
    {
        // Starting with an empty list means a new cell reports a count of 0 and a null location.
        users = new List<MarkData>();
    }

    public CellData(List<MarkData> users, MineData.RoundMarkType type, int value)
    {
        this.users = users;
        this.type = type;
        this.value = value;
    }

    /// <summary>
    /// 获取坐标位置，若列表为null或为空，则返回null
    /// </summary>
    /// <returns></returns>
    public MarkLocation GetMarkLocation()
    {
        // Null and empty lists both give null; otherwise only the first record's location is
        // returned.
        if (users == null || users.Count <= 0)
        {
            return null;
        }
        return users[0].location;
    }

    public int GetUserCount()
    {
        if (users != null)
        {
            return users.Count;
        }

        return 0;
    }
}
