/// <summary>
/// Describes one event that starts at a set time in an animation, for one gender, with a typed
/// parameter.
/// </summary>
public class RunningAnimationEventConfig
{
	public int id { get; set; }

	public string AnimationName { get; set; }

	public int Gender { get; set; }

	public float EventStartTime { get; set; }

	public int EventType { get; set; }

	public int Paramtype { get; set; }

	public string Param { get; set; }

	public RunningAnimationEventConfig()
	{
	}
}
