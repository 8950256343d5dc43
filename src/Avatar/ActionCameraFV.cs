/*
 * Holds shared static tables: a two-entry float array, a length constant, and two-entry Vector3
 * position arrays for long and short text variants.
 */
using UnityEngine;

namespace Avatar
{
    public class ActionCameraFV
    {
        public static float[] Fv = new float[] {22, 23};
        public const int LongTextbyteLength = 12;
        public static Vector3[] longActionTextPositon = new[]
            {new Vector3(0, 18.1f, 220), new Vector3(0, 15.8f, 240)};

        public static Vector3[] shortActionTextPositon = new[]
            {new Vector3(0, 18.1f, 230), new Vector3(0, 17.3f, 250)};
    }
}
