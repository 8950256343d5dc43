/*
 * Receives an animation clip completion event, and the handler does nothing.
 */
using XLua;

public class ScoreAnimClipEvents : UnityEngine.MonoBehaviour {

	public void OnAnimClipComplete()
	{

	}


    public ScoreAnimClipEvents() {
    }
}
