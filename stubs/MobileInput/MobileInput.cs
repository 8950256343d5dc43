// Stand-in for Mopsicus MobileInput (Mopsicus.Plugins: MobileInput, MobileInputField): a native input field kept as the InputField beside it; written from the callers in src/.
using UnityEngine;
using UnityEngine.UI;

namespace Mopsicus.Plugins
{
    /// <summary>The keyboard: OnShowKeyboard is raised when a field takes or drops focus.</summary>
    public static class MobileInput
    {
        public delegate void ShowDelegate(bool isShow, int height);
        public delegate void PrepareDelegate();

        /// <summary>Height in pixels reported for the shown keyboard; the host may change it.</summary>
        public static int KeyboardHeight = 0;

        public static event ShowDelegate OnShowKeyboard;

        internal static void ShowKeyboard(bool isShow)
        {
            OnShowKeyboard?.Invoke(isShow, isShow ? KeyboardHeight : 0);
        }
    }

    /// <summary>Its text is the text of the InputField on the same object (events come from that field).</summary>
    public class MobileInputField : MonoBehaviour
    {
        public bool isHideWhenSend;

        string text = "";

        InputField Field => GetComponent<InputField>();

        public bool Visible { get; private set; } = true;
        public bool IsFocused { get; private set; }

        public string Text
        {
            get
            {
                var f = Field;
                return f != null ? f.text : text;
            }
            set
            {
                text = value ?? "";
                var f = Field;
                if (f != null) f.text = text;
            }
        }

        public void SetFocus(bool isFocus)
        {
            if (IsFocused == isFocus) return;
            IsFocused = isFocus;
            var f = Field;
            if (f != null)
            {
                if (isFocus) f.ActivateInputField();
                else f.DeactivateInputField();
            }
            MobileInput.ShowKeyboard(isFocus);
        }

        /// <summary>Hides the keyboard (the field stays): callers call it once a code is typed or on a tap outside.</summary>
        public void Hide()
        {
            SetFocus(false);
        }

        public void SetVisible(bool isVisible)
        {
            Visible = isVisible;
        }

        void OnDisable()
        {
            if (IsFocused) SetFocus(false);
        }

        /// <summary>The rect's screen area, y counted from the top of the screen.</summary>
        public static Rect GetScreenRectFromRectTransform(RectTransform rect)
        {
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (var c in corners)
            {
                Vector2 p = RectTransformUtility.WorldToScreenPoint(null, c);
                minX = Mathf.Min(minX, p.x);
                minY = Mathf.Min(minY, p.y);
                maxX = Mathf.Max(maxX, p.x);
                maxY = Mathf.Max(maxY, p.y);
            }
            return new Rect(minX, Screen.height - maxY, maxX - minX, maxY - minY);
        }
    }
}
