/// <summary>
/// Pairs a frame event code with a frame number, both given to its constructor.
/// </summary>
public class FrameEventAction
{
	public int DoActionFrame = -1;

	public FrameEventCode EventCode;

	public FrameEventAction(int doActionFrame, FrameEventCode eventCode)
	{
		DoActionFrame = doActionFrame;
		EventCode = eventCode;
	}
}
