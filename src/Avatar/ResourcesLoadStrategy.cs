/*
 * Loads a texture through Resources.Load, returning null for an empty or null path.
 */
using UnityEngine;

namespace Avatar
{
	public class ResourcesLoadStrategy : ILoadTextureStrategy
	{
		public Texture LoadTexture(string resPath)
		{
			Texture result = null;
			if (!string.IsNullOrEmpty(resPath))
			{
				result = Resources.Load<Texture>(resPath);
			}
			return result;
		}
	}
}
