// Stand-in for CodeStage Advanced FPS Counter (CodeStage.AdvancedFPSCounter: AFPSCounter, OperationMode, CountersData.MemoryCounterData); written from the callers in src/.
using UnityEngine;

namespace CodeStage.AdvancedFPSCounter
{
    public enum OperationMode { Disabled, Background, Normal }

    /// <summary>The counter overlay; it keeps the mode it is set to and draws nothing.</summary>
    public class AFPSCounter : MonoBehaviour
    {
        public OperationMode OperationMode { get; set; } = OperationMode.Normal;
    }
}

namespace CodeStage.AdvancedFPSCounter.CountersData
{
    public class MemoryCounterData
    {
    }
}
