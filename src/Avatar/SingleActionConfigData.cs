/*
 * Single-avatar action config that picks the A entry for male, the B entry for female, and null
 * for any other gender value.
 */
using System;

namespace Avatar
{
	[Serializable]
	public class SingleActionConfigData : ActionConfigData<SingleActionPackage>
	{
		public SingleActionData FindEmotionData(AvatarGender gender)
		{
			if (gender == AvatarGender.Female)
			{
				return emotion.B;
			}
			if (gender == AvatarGender.Male)
			{
				return emotion.A;
			}
			return null;
		}

		public SingleActionData FindBodyData(AvatarGender gender)
		{
			if (gender == AvatarGender.Female)
			{
				return body.B;
			}
			if (gender == AvatarGender.Male)
			{
				return body.A;
			}
			return null;
		}
	}
}
