using UnityEngine;

/// <summary>
/// 其他玩家的Control
/// </summary>
public class BaseOtherPlayerControl : BaseControl
{
}
