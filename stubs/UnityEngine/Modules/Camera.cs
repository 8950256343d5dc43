// Stand-in for UnityEngine (Camera: plain projection math against the fixed Screen size; no rendering): written from the callers in src/.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public bool allowHDR;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                {
                    if (!c.isActiveAndEnabled) continue;
                    if (c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        public int pixelWidth => (int)(targetTexture != null ? targetTexture.width : Screen.width * rect.width);
        public int pixelHeight => (int)(targetTexture != null ? targetTexture.height : Screen.height * rect.height);
        public float aspect => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight;

        /// <summary>
        /// Render draws nothing in this stub. Unity renders the camera's view into its target
        /// texture.
        /// </summary>
        public void Render() { }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = local.z;
            if (orthographic)
            {
                float h = orthographicSize, w = orthographicSize * aspect;
                return new Vector3(local.x / (2 * w) + 0.5f, local.y / (2 * h) + 0.5f, z);
            }
            float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            if (Math.Abs(z) < 1e-6f) z = 1e-6f;
            return new Vector3(local.x / (z * t * aspect) * 0.5f + 0.5f, local.y / (z * t) * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 local;
            if (orthographic)
            {
                float h = orthographicSize, w = orthographicSize * aspect;
                local = new Vector3((v.x - 0.5f) * 2 * w, (v.y - 0.5f) * 2 * h, v.z);
            }
            else
            {
                float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                local = new Vector3((v.x - 0.5f) * 2 * v.z * t * aspect, (v.y - 0.5f) * 2 * v.z * t, v.z);
            }
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
            => ViewportToWorldPoint(new Vector3(position.x / Math.Max(1, pixelWidth), position.y / Math.Max(1, pixelHeight), position.z));
    }
}
