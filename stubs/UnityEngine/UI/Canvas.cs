// Stand-in for the UI part of UnityEngine (Canvas, CanvasGroup, RectTransformUtility, RectOffset, TextGenerator, UI enums): written from the callers in src/.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Canvas, CanvasGroup and the text settings only hold values. The work is done in two places:
    /// TextGenerator estimates text size per character, stripping rich-text tags when richText is
    /// set and wrapping at generationExtents.x, and RectTransformUtility maps screen points through
    /// the camera onto a rect's plane and tests them against its rect.
    /// </summary>
    public enum TextAnchor { UpperLeft = 0}

    public enum FontStyle { Normal = 0}

    public enum HorizontalWrapMode { Wrap = 0}

    public enum VerticalWrapMode { Truncate = 0}

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    // Nothing is drawn: a canvas keeps its settings.
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float referencePixelsPerUnit = 100f;
        public float scaleFactor = 1f;

        /// <summary>
        /// This does nothing in this stub, whereas Unity's version runs the pending layout and
        /// graphic rebuilds of all canvases.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset() { }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool resizeTextForBestFit;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public Vector2 generationExtents;
    }

    // No glyphs are laid out: sizes are a plain estimate from the font size, a full-width
    // (CJK) character one em wide and others about half of that.
    public sealed class TextGenerator
    {
        static string StripTags(string s)
        {
            return System.Text.RegularExpressions.Regex.Replace(s, "<[^<>]*>", "");
        }

        static float CharWidth(char c, float size)
        {
            if (c >= 0x2E80 || char.IsSurrogate(c)) return char.IsLowSurrogate(c) ? 0 : size;
            if (c == ' ') return size * 0.3f;
            return size * 0.55f;
        }

        static int Size(TextGenerationSettings settings)
        {
            return settings.fontSize > 0 ? settings.fontSize : 14;
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            if (string.IsNullOrEmpty(str)) return 0;
            if (settings.richText) str = StripTags(str);
            float size = Size(settings) * (settings.scaleFactor > 0 ? settings.scaleFactor : 1);
            float max = 0;
            foreach (var line in str.Split('\n'))
            {
                float w = 0;
                foreach (var c in line) w += CharWidth(c, size);
                if (w > max) max = w;
            }
            return max;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            if (str == null) str = "";
            float size = Size(settings) * (settings.scaleFactor > 0 ? settings.scaleFactor : 1);
            int lines = str.Split('\n').Length;
            float width = settings.generationExtents.x;
            if (width > 0 && settings.horizontalOverflow == HorizontalWrapMode.Wrap)
            {
                lines = 0;
                foreach (var line in (settings.richText ? StripTags(str) : str).Split('\n'))
                    lines += Math.Max(1, (int)Math.Ceiling(GetPreferredWidth(line, settings) / width));
            }
            float spacing = settings.lineSpacing > 0 ? settings.lineSpacing : 1;
            return lines * size * spacing;
        }
    }

    // Plain math over the rect's transform: with no camera the screen point is taken as a world
    // point in the canvas plane (overlay canvas); with one, the point is put on the rect's plane through it.
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 p = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(p.x, p.y);
        }

        /// <summary>
        /// This always returns true here, whereas Unity returns false when the ray from the screen
        /// point misses the rect's plane.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            if (cam == null)
            {
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
                return true;
            }
            Transform ct = cam.transform;
            float depth = Vector3.Dot(rect.position - ct.position, ct.forward);
            worldPoint = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, depth));
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null) return false;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
            Vector3 local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local)) return false;
            return rect.rect.Contains(local);
        }
    }
}
