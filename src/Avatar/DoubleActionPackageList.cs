/*
 * List of two-avatar action entries with shared frame counts.
 */
using System;
using System.Collections.Generic;

namespace Avatar
{
	[Serializable]
	public class DoubleActionPackageList
	{
		public int captureFrameNum;

		public int textFrameNum;

		public int textEndFrameNum;

		public List<DoubleActionData> dataList;

		public bool IsValid
		{
			get
			{
				// Valid needs at least two entries and at least one entry with a prefab.
				if (dataList == null || dataList.Count < 2)
				{
					return false;
				}
				return dataList.Exists((DoubleActionData data) => data.IsValid);
			}
		}
	}
}
