using UnityEngine;

/// <summary>
/// 保存头像背景图片
/// </summary>
public class IMAnimSaveClick
{
    /// <summary>
    /// Only a reference is held. If the texture is destroyed elsewhere, this field compares equal
    /// to null.
    /// </summary>
    public Texture2D Image;
}
