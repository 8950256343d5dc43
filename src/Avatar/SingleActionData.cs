/*
 * Single-avatar action entry adding its own frame counts and camera settings.
 */
using System;

namespace Avatar
{
	[Serializable]
	public class SingleActionData : ActionBaseData
	{
		public int captureFrameNum;

		public int textFrameNum;

		public int textEndFrameNum;

		public ActionCameraData camera;
	}
}
