/*
 * Supplies fixed resource paths and eyebrow point vectors for head materials. Paths are joined
 * under HeadPath with Path.Combine, so the separator follows the platform. Each getter builds its
 * value again on every access. Every getter from EyelashB down returns null.
 */
using System.IO;
using UnityEngine;
using XLua;

namespace Avatar.Model
{
    [Hotfix]
    public static class HeadShaderMatData
    {
        public static readonly string HeadPath = "Texture/Avatar/";

        /// <summary>
        /// On Windows this gives "Texture/Avatar/B\Head\B_face_00_lm_0303", because Path.Combine
        /// adds backslashes but keeps the existing slash.
        /// </summary>
        public static string FaceB => Path.Combine(HeadPath, "B", "Head", "B_face_00_lm_0303");

        public static string FaceA => Path.Combine(HeadPath, "A", "Head", "A_head_00");

        public static string Eyebrow => Path.Combine(HeadPath, "B", "Head", "B_Eyebrow_00");

        /// <summary>
        /// Vector4 is a struct, so each read returns a fresh copy and changing it does not affect
        /// later reads.
        /// </summary>
        public static Vector4 LEyebrowPoint => new Vector4(-5.412f, 153.829f, -1.779f, 153.317f);

        public static Vector4 REyebrowPoint => new Vector4(5.424f, 153.832f, 1.779f, 153.315f);

        public static string EyelashB => null;

        public static string EyelashA => null;

        public static string EyeShadowB => null;

        public static string EyeShadowA => null;

        public static string BlusherB => null;

        public static string BlusherA => null;

        public static string LipColorB => null;

        public static string LipColorA => null;

        public static string EyeLine => null;

        public static string ModifyFaces => null;

        public static string Pupil => null;

        public static Texture BrowColor => null;

        public static Texture EyeLineColor => null;

        public static Texture EyeColor => null;

        public static Texture EyeButyLenseColor => null;

        public static Texture EyeLashColor => null;
    }
}
