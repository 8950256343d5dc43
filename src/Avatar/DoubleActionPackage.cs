/*
 * Double action package holding one list for each of four gender pairings.
 */
using System;

namespace Avatar
{
	[Serializable]
	public class DoubleActionPackage : ActionPackage
	{
		public DoubleActionPackageList AsAm;

		public DoubleActionPackageList AsBm;

		public DoubleActionPackageList BsAm;

		public DoubleActionPackageList BsBm;
	}
}
