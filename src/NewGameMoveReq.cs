/*
 * Move request: transform fields plus a float-list movement direction.
 */
using System.Collections.Generic;

public class NewGameMoveReq : NewGameTransformData {
	public List<float> moveDirection;
}
