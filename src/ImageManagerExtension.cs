/*
 * Routes image loading through one static IImageManager set by Register. Load and SetImage
 * silently do nothing until a manager is registered, while the string conversions call it
 * directly, so Register must run first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using Object = UnityEngine.Object;

public static class ImageManagerExtension
{
    private static IImageManager _instance;

    public static void Register(this IImageManager target)
    {
		_instance = target;
    }

    public static void Load(this MonoBehaviour target,string name,System.Action<string>complete,LRUCacheGCLevel gcLevel= LRUCacheGCLevel.High)
    {
		if (_instance != null)
        {
            _instance.Load(name, complete,gcLevel);
        }
    }

    public static void SetImage(this MonoBehaviour target, Image targetImage, string name,
        LRUCacheGCLevel gcLevel = LRUCacheGCLevel.High)
    {
        if (_instance != null)
        {
            // The callback's string becomes a sprite through the registered manager. The null
            // check also skips Image components destroyed before loading finished, because Unity
            // overloads null comparison.
            _instance.Load(name, (x) =>
            {
                if (targetImage != null)
                {
                    targetImage.sprite = x.ToSprite();
                }
            }, gcLevel);
        }
    }

    public static Texture2D ToTexture2D(this string name)
    {
		return _instance.GetTexture2D(name);
    }

    public static Sprite ToSprite(this string name)
    {
        var texture2D = name.ToTexture2D();
        return Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height),
            new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Clamps the rectangle to the texture, measured from its bottom-left corner. A 100x80 texture
    /// asked for 200x50 gives a 100x50 sprite with a centred pivot.
    /// </summary>
    public static Sprite ToSprite(this string name, float width, float height)
    {
        var texture2D = name.ToTexture2D();
        if (width > texture2D.width)
        {
            width = texture2D.width;
        }
        if (height > texture2D.height)
        {
            height = texture2D.height;
        }
        return Sprite.Create(texture2D, new Rect(0, 0, width, height),
           new Vector2(0.5f, 0.5f));
    }
}
