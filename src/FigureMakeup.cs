/*
 * Holds one makeup item's key, category and texture URL, and can be built from
 * HeadItemMaterialData. Its avatar part is resolved from the key when first read.
 */
using System;

[Serializable]
public class FigureMakeup : MaterialCommonData
{
    public string key;
    private AvatarPart _keyType;
    public long categoryId;
    public string textureUrl;
    public string etcFileUrl;
    /// <summary>
    /// A null or empty URL comes back unchanged. Medium and Low add the fixed 64x64 image query, so
    /// a.png becomes a.png?imageView2/0/w/64/h/64, and High returns the URL as it is.
    /// </summary>
    public string TextureUrl(Avatar.QualityLevel qualityLevel = Avatar.QualityLevel.High)
    {
        if (string.IsNullOrEmpty(textureUrl))
        {
            return textureUrl;
        }
        switch (qualityLevel)
        {
            case Avatar.QualityLevel.Medium:
            case Avatar.QualityLevel.Low:{
                return textureUrl + "?imageView2/0/w/64/h/64";
            }
        }
        return textureUrl;
    }
    public AvatarPart keyType
    {
        get
        {
            // Resolved lazily from key and cached; a key that maps to Unknown is resolved again on
            // each read.
            if (_keyType != AvatarPart.Unknown) return _keyType;
            _keyType = AvatarPartKey.Key(key);
            return _keyType;
        }
    }

    public FigureMakeup()
    {
    }

    /// <summary>
    /// Copies id, lastUpdateTime, textureUrl, categoryId and key only, and leaves etcFileUrl null.
    /// </summary>
    public FigureMakeup(HeadItemMaterialData data)
    {
        id = data.id;
        lastUpdateTime = data.lastUpdateTime;
        textureUrl = data.textureUrl;
        categoryId = data.categoryId;
        key = data.key;
    }
}
