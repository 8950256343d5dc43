/*
 * Shared base: a user id plus position and rotations as float lists.
 */
using System.Collections.Generic;

public class NewGameTransformData {
	public long userId;
	public List<float> position;
	public List<float> rotation;
	public List<float> modelRotation;
}
