/*
 * Generic action config holding an animation type plus optional emotion and body packages, with
 * static helpers that read the JSON file named cc in a directory. The helpers log any exception
 * and return a fallback value instead of throwing.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace Avatar
{
	[Serializable]
	public class ActionConfigData<T> where T : ActionPackage
	{
		public ActionType animType;

		public T emotion;

		public T body;

		public bool IsExistEmotion
		{
			get
			{
				return emotion != null && !string.IsNullOrEmpty(emotion.file);
			}
		}

		public bool IsExistBody
		{
			get
			{
				return body != null && !string.IsNullOrEmpty(body.file);
			}
		}

		/// <summary>
		/// Returns the animType integer, or -1 when the file is missing, unparsable or lacks the
		/// key.
		/// </summary>
		public static int FindActionType(string dir)
		{
			try
			{
				JsonData jsonData = JsonMapper.ToObject(File.ReadAllText(Path.Combine(dir, "cc")));
				return (int)jsonData["animType"];
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
				return -1;
			}
		}

		/// <summary>
		/// For animType above 1, returns four flags in AsAm, AsBm, BsAm, BsBm order, each needing
		/// both of the first two dataList prefabs non-empty; otherwise returns two flags for A and
		/// B; on any exception, returns an empty array.
		/// </summary>
		public static bool[] FindActionTypes(string dir)
		{
			try
			{
				JsonData jsonData = JsonMapper.ToObject(File.ReadAllText(Path.Combine(dir, "cc")));
				if ((int)jsonData["animType"] > 1)
				{
					return new bool[4]
					{
						(string)jsonData["body"]["AsAm"]["dataList"][0]["prefab"] != "" && (string)jsonData["body"]["AsAm"]["dataList"][1]["prefab"] != "",
						(string)jsonData["body"]["AsBm"]["dataList"][0]["prefab"] != "" && (string)jsonData["body"]["AsBm"]["dataList"][1]["prefab"] != "",
						(string)jsonData["body"]["BsAm"]["dataList"][0]["prefab"] != "" && (string)jsonData["body"]["BsAm"]["dataList"][1]["prefab"] != "",
						(string)jsonData["body"]["BsBm"]["dataList"][0]["prefab"] != "" && (string)jsonData["body"]["BsBm"]["dataList"][1]["prefab"] != ""
					};
				}
				return new bool[2]
				{
					(string)jsonData["body"]["A"]["prefab"] != "",
					(string)jsonData["body"]["B"]["prefab"] != ""
				};
			}
			catch (Exception ex)
			{
				Debug.LogError(ex.Message);
				return new bool[0];
			}
		}
	}
}
