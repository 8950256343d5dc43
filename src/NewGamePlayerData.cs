/*
 * Per-player match state, with vectors stored as float lists.
 */
using System.Collections.Generic;

public class NewGamePlayerData {
	/// <summary>
	/// Spirits is kept as the role when the JSON does not set it.
	/// </summary>
	public int role = (int)Player.Types.RoleType.Spirits;
	public List<float> position;
	public List<float> rotation;
	public List<float> modelRotation;
	public List<float> scale;
	public List<float> moveDirection;

	public int killCount;
	public int originRole;
	public int coinCount;
	public int rescueCount;
	public int roleState;
	public bool invincible;
	public long helpUnfreezeingId;
	public int actionCode;
}
