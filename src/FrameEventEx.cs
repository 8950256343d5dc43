/*
 * Wraps a FrameEvent with timing counters; static helpers measure a net logic index against three.
 */
using TrueSync;

public sealed class FrameEventEx
{
	public FrameEvent FrameEvent;

	public float ScaleTime;

	public int LogicFrameNum;

	public int NetFrameNum;

	public int NetLogicNum;

	public static FP LogicInNetRatio(FP netLogicIndex)
	{
		// For example, index 3 gives exactly 1, the index IsLogicInNetEnd accepts.
		return netLogicIndex / (FP)3f;
	}

	public static bool IsLogicInNetEnd(int netLogicIndex)
	{
		return netLogicIndex == 3;
	}
}
