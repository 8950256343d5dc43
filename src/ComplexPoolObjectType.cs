/// <summary>
/// 复杂对象池的类型,必须保证这些东西的GameObject上都有个具体的类
/// </summary>
public enum ComplexPoolObjectType
{
    /// <summary>
    /// Values are implicit, 0 to 2, so they depend on this order.
    /// </summary>
    PopUpText, //文本点
    PopUpDiamondText, //宝石星球
    PopUpCoinText //金币星球
}
