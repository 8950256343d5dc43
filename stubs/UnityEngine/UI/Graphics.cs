// Stand-in for UnityEngine.UI graphics (Graphic, MaskableGraphic, Text, Image, RawImage, mesh effects): written from the callers in src/.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Nothing is drawn: a graphic keeps what is set on it.
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        /// <summary>
        /// Graphics keep their color, material, texture and sprite settings and answer sizes from
        /// them, but build no mesh: OnPopulateMesh, SetAllDirty and the mesh effects do nothing.
        /// Text measures itself through the estimating TextGenerator, scaled by the canvas
        /// scaleFactor. The white texture is null here, where Unity's is a real white texture, so a
        /// graphic with nothing assigned reports a null mainTexture.
        /// </summary>
        protected static Texture2D s_WhiteTexture = null;

        [SerializeField] protected Material m_Material;
        static Material s_DefaultMaterial;
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public virtual Texture mainTexture
        {
            get { return s_WhiteTexture; }
        }

        public virtual Material material
        {
            // none set: the engine's default UI material, one shared by every graphic
            get { return m_Material != null ? m_Material : s_DefaultMaterial != null ? s_DefaultMaterial : (s_DefaultMaterial = new Material(Shader.Find("UI/Default"))); }
            set { m_Material = value; }
        }

        /// <summary>
        /// This is empty here, whereas in Unity it marks layout, vertices and material for rebuild.
        /// </summary>
        public virtual void SetAllDirty() { }

        public virtual void SetNativeSize() { }

        /// <summary>
        /// This only clears here, whereas Unity's base version adds a quad covering the rect in the
        /// graphic's color.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] Font m_Font;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] float m_LineSpacing = 1f;
        [SerializeField] bool m_RichText = true;
        [SerializeField] bool m_BestFit;
        [SerializeField] HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
        TextGenerator m_TextCacheForLayout;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
        public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }

        public TextGenerator cachedTextGeneratorForLayout
        {
            get { return m_TextCacheForLayout ?? (m_TextCacheForLayout = new TextGenerator()); }
        }

        public float pixelsPerUnit
        {
            get
            {
                var c = canvas;
                return c != null ? c.scaleFactor : 1f;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                generationExtents = extents,
                font = m_Font,
                fontSize = m_FontSize,
                fontStyle = m_FontStyle,
                lineSpacing = m_LineSpacing,
                richText = m_RichText,
                textAnchor = m_Alignment,
                scaleFactor = pixelsPerUnit,
                resizeTextForBestFit = m_BestFit,
                horizontalOverflow = m_HorizontalOverflow,
                verticalOverflow = m_VerticalOverflow
            };
        }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth { get { return 0; } }
        public virtual float preferredWidth
        {
            get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
        }
        public virtual float flexibleWidth { get { return -1; } }
        public virtual float minHeight { get { return 0; } }
        public virtual float preferredHeight
        {
            get { return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
        }
        public virtual float flexibleHeight { get { return -1; } }
        public virtual int layoutPriority { get { return 0; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Radial360 = 4 }

        [SerializeField] Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] float m_FillAmount = 1f;
        [SerializeField] int m_FillOrigin;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type { get { return m_Type; } set { m_Type = value; } }
        public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }

        public override Texture mainTexture
        {
            get
            {
                var s = overrideSprite;
                return s != null ? s.texture : s_WhiteTexture;
            }
        }

        public float pixelsPerUnit
        {
            get
            {
                float spritePpu = 100f;
                if (sprite != null) spritePpu = sprite.pixelsPerUnit;
                float refPpu = 100f;
                var c = canvas;
                if (c != null) refPpu = c.referencePixelsPerUnit;
                return spritePpu / refPpu;
            }
        }

        // The rect takes the sprite's pixel size.
        public override void SetNativeSize()
        {
            var s = overrideSprite;
            var rt = rectTransform;
            if (s == null || rt == null) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / pixelsPerUnit, s.rect.height / pixelsPerUnit);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }

        public override Texture mainTexture
        {
            get { return m_Texture != null ? m_Texture : s_WhiteTexture; }
        }

        public override void SetNativeSize()
        {
            var tex = m_Texture;
            var rt = rectTransform;
            if (tex == null || rt == null) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(tex.width * m_UVRect.width, tex.height * m_UVRect.height);
        }
    }

    // No mesh is built; the helper only carries the calls.
    public class VertexHelper : IDisposable
    {
        public void Clear() { }
        public void Dispose() { }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }

        /// <summary>
        /// No shadow is added here, whereas Unity's Shadow appends copies of the mesh's vertices,
        /// offset by effectDistance and tinted with effectColor.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh) { }
    }
}
