/*
 * Action entry for two-avatar actions, adding per-entry camera settings.
 */
using System;

namespace Avatar
{
	[Serializable]
	public class DoubleActionData : ActionBaseData
	{
		public ActionCameraData camera;
	}
}
