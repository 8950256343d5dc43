/*
 * Holds string codes for statistics records: source codes, where the user-center/new-user set and
 * the hall/list/chat set reuse the values 1 and 2, plus action and record type names.
 */
using UnityEngine;


public class StatisticsConstant
{
    /// <summary>
    /// Codes from different groups share values, so a code can only be read together with the field
    /// it was stored in.
    /// </summary>
    public static string STATISTICS_FROM_USER_CENTER = "1";
    public static string STATISTICS_FROM_NEW_USER = "2";

    public static string STATISTICS_FROM_HALL_CLICK = "1";
    public static string STATISTICS_FROM_LIST_CLICK = "2";
    public static string STATISTICS_FROM_CHAT_CLICK = "3";

    public static string STATISTICS_ACTION_SHOW = "show";
    public static string STATISTICS_ACTION_CLICK = "click";
    public static string STATISTICS_ACTION_SHARE = "share";
    public static string STATISTICS_ACTION_SHAREBACK = "shareback";

    public static string STATISTICS_TYPE_ACTION = "action";
    public static string STATISTICS_TYPE_TAKEPHOTO = "takePhoto";
    public static string STATISTICS_TYPE_MAKEUP = "makeup";
    public static string STATISTICS_TYPE_CLOTHGROUP = "clothGroup";
}
