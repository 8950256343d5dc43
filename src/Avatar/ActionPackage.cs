/*
 * Base for emotion and body packages that names their file, with static checks of whether a config
 * supports the given genders.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace Avatar
{
	[Serializable]
	public class ActionPackage
	{
		public string file;

		public static bool IsSupportSingleAction(SingleActionConfigData data, AvatarGender firstGender)
		{
			return data.IsExistBody && data.FindBodyData(firstGender) != null;
		}

		public static bool IsSupportDoubleAction(DoubleActionConfigData data, AvatarGender firstGender, AvatarGender secondGender)
		{
			return data.IsExistBody && data.FindBodyDataList(firstGender, secondGender) != null;
		}

		/// <summary>
		/// Reads cc once, switches on animType (1 single, 2 double) and deserializes the same text
		/// into the matching config; any other type returns false. fileOk turns false only when
		/// reading or parsing throws, and secondGender matters only for type 2.
		/// </summary>
		public static bool IsSupportAction(string dir, out bool fileOk, AvatarGender firstGender, AvatarGender secondGender = AvatarGender.Female)
		{
			fileOk = true;
			try
			{
				string text = File.ReadAllText(Path.Combine(dir, "cc"));
				int animType = (int)JsonMapper.ToObject(text)["animType"];
				switch (animType)
				{
				case 1:
					return IsSupportSingleAction(JsonMapper.ToObject<SingleActionConfigData>(text), firstGender);
				case 2:
					return IsSupportDoubleAction(JsonMapper.ToObject<DoubleActionConfigData>(text), firstGender, secondGender);
				}
			}
			catch (Exception ex)
			{
				NorrovelDebug.WarningRed(ex.Message);
				fileOk = false;
			}
			return false;
		}
	}
}
