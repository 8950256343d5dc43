/*
 * Two-avatar action config that picks a body or emotion list by the pair of genders and rejects
 * lists that fail DoubleActionPackageList.IsValid.
 */
using System;
using System.Collections.Generic;

namespace Avatar
{
	[Serializable]
	public class DoubleActionConfigData : ActionConfigData<DoubleActionPackage>
	{
		public DoubleActionPackageList FindActionDataList(DoubleActionPackage package, AvatarGender firstGender, AvatarGender secondGender)
		{
			if (package == null)
			{
				return null;
			}
			DoubleActionPackageList doubleActionPackageList = null;
			// Pairs map as Female+Female to BsBm, Female+Male to BsAm, Male+Female to AsBm and
			// Male+Male to AsAm; any other gender value leaves the list null.
			switch (firstGender)
			{
			case AvatarGender.Female:
				if (secondGender == AvatarGender.Female)
				{
					doubleActionPackageList = package.BsBm;
				}
				else if (secondGender == AvatarGender.Male)
				{
					doubleActionPackageList = package.BsAm;
				}
				break;
			case AvatarGender.Male:
				if (secondGender == AvatarGender.Female)
				{
					doubleActionPackageList = package.AsBm;
				}
				else if (secondGender == AvatarGender.Male)
				{
					doubleActionPackageList = package.AsAm;
				}
				break;
			}
			// Null is returned for a missing list as well as for one with fewer than two entries
			// or no entry with a prefab, so callers test only for null.
			if (doubleActionPackageList == null || !doubleActionPackageList.IsValid)
			{
				return null;
			}
			return doubleActionPackageList;
		}

		public List<DoubleActionData> FindEmotionDataList(AvatarGender firstGender, AvatarGender secondGender)
		{
			return FindActionDataList(emotion, firstGender, secondGender)?.dataList;
		}

		public List<DoubleActionData> FindBodyDataList(AvatarGender firstGender, AvatarGender secondGender)
		{
			return FindActionDataList(body, firstGender, secondGender)?.dataList;
		}

		public DoubleActionPackageList FindActionPackage(AvatarGender firstGender, AvatarGender secondGender)
		{
			return FindActionDataList(body, firstGender, secondGender);
		}
	}
}
