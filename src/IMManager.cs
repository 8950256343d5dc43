using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// im管理器
/// </summary>
public class IMManager : SingletonOfMono<IMManager>
{
    /// <summary>
    /// 播放动作
    /// </summary>
    /// <param name="vo"></param>
    public void playActionAnimation(AvatarAnimationVO vo, bool isNotLoadAnim = false)
    {
    }
}
