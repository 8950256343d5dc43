using UnityEngine.UI;

/// <summary>
/// 圆形图片（颜色块、头像），用法同 Image
/// </summary>
public class CircleImage : Image
{
}
