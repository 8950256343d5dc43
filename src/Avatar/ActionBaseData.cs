/*
 * Serializable data for one action entry; it counts as valid only when prefab is non-empty.
 */
using System;

namespace Avatar
{
	[Serializable]
	public class ActionBaseData
	{
		public string effect;

		public string key;

		public int value;

		public string prefab;

		public string emotionConfig;

		public string emotionTexture;

		public string transform;

		public bool IsValid => !string.IsNullOrEmpty(prefab);
	}
}
