/// <summary>
/// Holds one row of game tuning values as settable properties: civilian and monster speeds, risk
/// and attack radii with an attack angle, the camera's start pose, speeds, angle limits and height
/// limits, and string fields for ray, hug, tip and effect point data.
/// </summary>
public class NewGameConfig
{
	public int id { get; set; }

	public float CivilianSpeed { get; set; }

	public float MonsterSpeed { get; set; }

	public float RiskRadius { get; set; }

	public float AttackRadius { get; set; }

	public float AttackAngle { get; set; }

	public string CameraStartPos { get; set; }

	public string CameraStartRotate { get; set; }

	public float CameraLeftAndRightSpeed { get; set; }

	public float CameraUpAndDownSpeed { get; set; }

	public float CameraLeftAndRightMinAngle { get; set; }

	public float CameraLeftAndRightMaxAngle { get; set; }

	public float CameraMoveDownPosition { get; set; }

	public float CameraMoveUpPosition { get; set; }

	public float CameraViewingDistance { get; set; }

	public string RayPosition { get; set; }

	public string ManHugWoman { get; set; }

	public string ManHugMan { get; set; }

	public string WomanHugMan { get; set; }

	public string WomanHugWoman { get; set; }

	public string TipsPointInfo { get; set; }

	public string EffectPointInfo { get; set; }

	/// <summary>
	/// The empty constructor lets all values be assigned after creation.
	/// </summary>
	public NewGameConfig()
	{
	}
}
