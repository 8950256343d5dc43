/// <summary>
/// 配置表常量（扫雷的几个文件用 using static 引入，目前没有用到的成员）。
/// </summary>
public static class TableConfig
{
}
