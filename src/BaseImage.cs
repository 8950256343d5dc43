/*
 * Draws a sprite as a UI graphic and reports a layout size from it. The sprite and overrideSprite
 * setters store through SetPropertyUtilityExt.SetClass and call SetAllDirty only on a real change,
 * so Unity rebuilds the graphic just then. Reads go through overrideSprite, which falls back to
 * sprite, so mainTexture and the preferred sizes follow whichever sprite is active.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class BaseImage : MaskableGraphic, ISerializationCallbackReceiver, ILayoutElement, ICanvasRaycastFilter{
  /// <summary>
  /// FormerlySerializedAs lets data saved under the old name m_Frame load into this field.
  /// </summary>
  [FormerlySerializedAs("m_Frame")]
  [SerializeField]
  private Sprite m_Sprite;
  
  /// <summary>
  /// Not serialized, so an override set at runtime is gone after a reload and the saved sprite
  /// shows again.
  /// </summary>
  [System.NonSerialized]
  private Sprite m_OverrideSprite;

  private void Start()
  {

  }

  private void Update()
  {

  }

  /// <summary>The source Image that will be displayed by the Image Control.</summary>
  public Sprite sprite
  {
    get
    {
      return this.m_Sprite;
    }
    set
    {
      if (SetPropertyUtilityExt.SetClass<Sprite>(ref this.m_Sprite, value))
        this.SetAllDirty();
    }
  }

  /// <summary>
  /// Sprite used for drawing by the renderer.
  /// </summary>
  public Sprite overrideSprite
  {
    get
    {
      return !((Object)this.m_OverrideSprite == (Object)null) ? this.m_OverrideSprite : this.sprite;
    }
    set
    {
      if (SetPropertyUtilityExt.SetClass<Sprite>(ref this.m_OverrideSprite, value))
        this.SetAllDirty();
    }
  }

  /// <summary>
  /// See Graphic.mainTexture.
  /// </summary>
  public override Texture mainTexture
  {
    get
    {
      if (this.overrideSprite != null)
        return this.overrideSprite.texture;
      return Graphic.s_WhiteTexture;
    }
  }

  /// <summary>
  /// PixelsPerUnit is the number of pixels in the sprite that correspond to one unit in world space.
  /// </summary>
  public float pixelsPerUnit
  {
    get
    {
      // Both values default to 100 when the sprite or canvas is missing, giving 1. Example: a
      // sprite at 200 pixels per unit on a canvas with reference 100 gives 2, so a 512-pixel-wide
      // sprite prefers a width of 256. This reads sprite, not overrideSprite.
      float spritePixelsPerUnit = 100f;
      if (this.sprite)
        spritePixelsPerUnit = this.sprite.pixelsPerUnit;
      float referencePixelsPerUnit = 100f;
      if (this.canvas)
        referencePixelsPerUnit = this.canvas.referencePixelsPerUnit;
      return spritePixelsPerUnit / referencePixelsPerUnit;
    }
  }

  protected override void OnPopulateMesh(VertexHelper vh)
  {
    // Only Graphic's default mesh is built, one quad over the RectTransform.
    base.OnPopulateMesh(vh);
  }

  public void OnAfterDeserialize()
  {
  }

  public void OnBeforeSerialize()
  {
  }

  public virtual void CalculateLayoutInputHorizontal()
  {
  }

  public virtual void CalculateLayoutInputVertical()
  {
  }

  public virtual float minWidth
  {
    get
    {
      return 0f;
    }
  }

  public virtual float preferredWidth
  {
    get
    {
      if ((Object)this.overrideSprite == (Object)null)
        return 0f;
      return this.overrideSprite.rect.size.x / this.pixelsPerUnit;
    }
  }

  public virtual float flexibleWidth
  {
    get
    {
      // -1 tells the layout system this element takes no flexible share.
      return -1f;
    }
  }

  public virtual float minHeight
  {
    get
    {
      return 0f;
    }
  }

  public virtual float preferredHeight
  {
    get
    {
      if ((Object)this.overrideSprite == (Object)null)
        return 0f;
      return this.overrideSprite.rect.size.y / this.pixelsPerUnit;
    }
  }

  public virtual float flexibleHeight
  {
    get
    {
      return -1f;
    }
  }

  public virtual int layoutPriority
  {
    get
    {
      return 0;
    }
  }

  public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
  {
    // Every point inside the rect counts as a hit, transparent pixels included.
    return true;
  }
}
