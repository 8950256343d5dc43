/*
 * Debug harness that lists asset folders found on disk as on-screen buttons and applies the chosen
 * one to avatars in the scene. Start walks the directory tree once and groups every folder that
 * directly contains files under its parent path. OnGUI then draws either the list of parent
 * folders or, once one is picked, the folders inside it. Picking a folder plays it as an action
 * when the parent path contains animKey, and otherwise loads it as an avatar part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Avatar;
using UnityEngine;

public class AvatarTest : MonoBehaviour
{
	/// <summary>
	/// Relative to the project root; Start prefixes it once, so from then on the field holds an
	/// absolute path.
	/// </summary>
	public string path = "/AssetBundles/Android/";

    public Dictionary<string, List<string>> paths = new Dictionary<string, List<string>>();

    public AvatarCharacterControl avatar;
    private AvatarCharacterControl avatar2;

    public GUIStyle style = new GUIStyle();

    /// <summary>
    /// Selected parent path; while empty, the top-level folder list is shown.
    /// </summary>
    public string index = "";

    public string animKey = "anim";

    public int size = 100;

    public StageType stageType = StageType.Avatar;

	private void Start()
	{
        //初始化
        path = Application.dataPath.Replace("/Assets", "") + path;
		if (Directory.Exists(path))
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(path);
			DirectoryInfo[] dirs = directoryInfo.GetDirectories("*", SearchOption.AllDirectories);
			for (int i = 0; i < dirs.Length; i++)
			{
				// Folders with no files of their own, such as pure grouping folders, get no
				// button.
				if (dirs[i].GetFiles("*", SearchOption.TopDirectoryOnly).Length == 0)
				{
					continue;
				}

				// Removing the folder name leaves the parent path with its trailing separator, so
				// .../Android/anim/run becomes .../Android/anim/ and sibling folders share one
				// key. Replace removes every occurrence of the name, not only the last one.
				string key = dirs[i].FullName.Replace(dirs[i].Name, "");
				if (!paths.ContainsKey(key))
				{
					paths.Add(key, new List<string>());
				}

				paths[key].Add(dirs[i].FullName + "/");
			}
		}

		AvCharacterCompany.Instance.SetStage(stageType, null);
	}

	private void OnGUI()
    {
        // Avatars are found lazily on the first GUI pass. The first becomes the main avatar, and a
        // second one, if present, is hidden until a two-actor action needs it. With no avatar in
        // the scene nothing is drawn.
        if (avatar == null)
        {
            var all = GameObject.FindObjectsOfType<AvatarCharacterControl>();
            if (all.Length > 0)
            {
                avatar = all[0];
            }
            else
            {
                return;
            }

            if (all.Length > 1)
            {
                avatar2 = all[1];
                avatar2.gameObject.SetActive(false);
            }
        }
        if (index == "")
        {
            //显示重置按钮
            float buttonX = 0;
            float buttonY = 0;
            if (GUI.Button(new Rect(buttonX, buttonY, 300, size), "Reset", style))
            {
                AvCharacterCompany.Instance.SetStage(stageType, null);
                avatar.PlayIdle();
                if (avatar2 != null)
                {
                    avatar2.gameObject.SetActive(false);
                }
            }

            //显示文件夹
            int ButtonN = 0;
            foreach (string key in paths.Keys)
            {
                ButtonN++;
                // Buttons stack downward in steps of size pixels below Reset. The label drops the
                // trailing separator and keeps the text after the last backslash, which is the
                // folder name.
                if (GUI.Button(new Rect(0, size * ButtonN, 300, size), key.Substring(key.Substring(0, key.Length - 1).LastIndexOf("\\") + 1), style))
                {
                    index = key;
                }
            }
        }
        else

        {
            if (GUI.Button(new Rect(0, 0, 300, size), "Back", style))
            {
                index = "";
                return;
            }

            //播放当前文件夹
            for (int i = 0; i < paths[index].Count; i++)
            {
                if (GUI.Button(new Rect(0, size * (i + 1), 300, size), paths[index][i].Substring(paths[index][i].Substring(0, paths[index][i].Length - 1).LastIndexOf("\\") + 1), style))
                {
                    // The test runs on the whole parent path, so animKey appearing in any segment
                    // selects action playback.
                    if (index.Contains(animKey))
                    {
                        avatar.PlayIdle();
                        if (avatar2 != null)
                        {
                            avatar2.PlayIdle();
                        }
                        // Only folders holding a file named cc are played. Type 1 plays on the
                        // main avatar alone, types above 1 need the second avatar, and any other
                        // type leaves both avatars idle.
                        if (File.Exists(paths[index][i] + "/cc"))
                        {
                            var type = ActionConfigData<ActionPackage>.FindActionType(paths[index][i]);
                            if (type == 1)
                            {
                                avatar.PlayAction(paths[index][i]);

                                if (avatar2 != null)
                                {
                                    avatar2.gameObject.SetActive(false);
                                }
                            }

                            if (type > 1 && avatar2 != null)
                            {
                                avatar2.gameObject.SetActive(true);
                                AvatarActionImpl.PlayAction(paths[index][i], avatar, avatar2, true);
                            }
                        }
                    }
                    else
                    {
                        var paths1 = new List<string> { paths[index][i] };
                        avatar?.GeneratePart(paths1, control => { }, AvatarLayer.PostProcessing);
                    }
                }
            }
        }
    }
}
