// Stand-in for Mesh Baker (global MB3_MeshBaker, MB3_TextureBaker; DigitalOpus.MB.Core): components with no baking; written from the callers in src/.
using UnityEngine;

public class MB3_MeshBaker : MonoBehaviour
{
}

public class MB3_TextureBaker : MonoBehaviour
{
    public delegate void OnCombinedTexturesCoroutineSuccess();
    public delegate void OnCombinedTexturesCoroutineFail();
}

namespace DigitalOpus.MB.Core
{
    public delegate void ProgressUpdateDelegate(string msg, float progress);
    public delegate bool ProgressUpdateCancelableDelegate(string msg, float progress);

    public class MB3_MeshCombiner
    {
        public delegate void GenerateUV2Delegate(Mesh m, float hardAngle, float packMargin);
    }
}
