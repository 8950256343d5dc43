/// <summary>
/// 文本编码类型,如果是客服文本格式请选择自动判别
/// </summary>
public enum CodingType
{
    /// <summary>
    /// 使用Unicode标准对字符进行编码的 System.Text.Encoding。
    /// UTF-8编码文件的首部会有3个特殊字节：EF BB BF，用GB2312编码方式的文件没有
    /// </summary>
    UTF8 = 1, //UTF-8编码

    /// <summary>
    /// 美国标准信息交换 代码（ASCII 码）
    /// </summary>
    ASCII = 2,

    /// <summary>
    /// 统一码，使用16位进行编码的 System.Text.Encoding
    /// </summary>
    Unicode = 3,

    /// <summary>
    /// GB，使用简体中文编码
    /// </summary>
    GB = 4
}
