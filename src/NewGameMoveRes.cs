/*
 * Move broadcast: transform fields plus movement direction, forwarded by NewGameModel.
 */
using System.Collections.Generic;

public class NewGameMoveRes : NewGameTransformData {
	public List<float> moveDirection;
}
