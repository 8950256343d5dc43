/*
 * Drives an eye-area expression on an avatar's head across an animation's frames. init finds the
 * head renderer, builds two eye operators from the JSON emotion config and precomputes one weight
 * per frame; Update then replays those weights as frames advance. RecordBlendShapeWeight snapshots
 * blend shape weights that Clear later restores. The head lookup is cached while prefix is
 * non-empty, and setTexture clears it.
 */
using System.Collections.Generic;
using Script.blender_shape;
using Script.blender_shape.Expression;
using System.IO;
using Avatar.Model;
using LitJson;
using UnityEngine;

namespace Avatar
{
	public partial class EmotionController
	{
		private string prefix = "";

		private string targetTexture = "";

		private Texture2D blurTexture;

		private Material head_material;

		private Texture sourceTexture;

		private Transform head;

		private List<Kframes> scenarioMap = new List<Kframes>();

		private Dictionary<SkinnedMeshRenderer, List<float>> _orgBlendShapeWeight = new Dictionary<SkinnedMeshRenderer, List<float>>();

		private EyeOperate _rightEye;

		private EyeOperate _leftEye;

		private float _frameCount;

		private int current;

		public void init(AvatarActionObject actionObject, Transform humanoid, float frameCount)
		{
			// A missing config or model empties the schedule, so Update does nothing.
			if (actionObject.EmotionConfig == null || humanoid == null)
			{
				scenarioMap.Clear();
				return;
			}
			// Head lookup and material setup run only while prefix is empty, so later calls reuse
			// the cached head until setTexture clears prefix.
			if (prefix == "")
			{
				prefix = ((actionObject.Gender == AvatarGender.Male) ? "A" : "B");
				head = null;
				SkinnedMeshRenderer[] componentsInChildren = humanoid.GetComponentsInChildren<SkinnedMeshRenderer>();
				foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
				{
					if (skinnedMeshRenderer.name == prefix + "_head_00")
					{
						head_material = skinnedMeshRenderer.material;
						head = skinnedMeshRenderer.transform;
					}
				}
				// Clearing prefix makes the next init retry the lookup; eye and schedule setup are
				// skipped for this call.
				if (head == null)
				{
					prefix = "";
					return;
				}
				head_material.SetTexture("_MainNormalTex_2", actionObject.EmotionTexture);
				head_material.SetInt("_UseSecondNormal", 1);
				// The original main texture is kept so Clear can restore it after a blur texture
				// replaces it.
				sourceTexture = head_material.GetTexture("_MainTex");
			}
			_frameCount = frameCount;
			initEyeOperate(actionObject.EmotionConfig, actionObject.Gender, humanoid.GetChild(0).Find("Bip001"));
			initScenarioMap(actionObject.EmotionConfig);
		}

		/// <summary>
		/// Snapshots the blend shape weights of the head and three sibling renderers, named with
		/// the same gender prefix as init, so clearBlendshape can restore them.
		/// </summary>
		public void RecordBlendShapeWeight(AvatarActionObject actionObject, Transform humanoid)
		{
			string text = ((actionObject.Gender == AvatarGender.Male) ? "A" : "B");
			SkinnedMeshRenderer[] componentsInChildren = humanoid.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
			{
				if (skinnedMeshRenderer.name == text + "_head_00")
				{
					head = skinnedMeshRenderer.transform;
				}
			}
			if (head == null)
			{
				return;
			}
			_orgBlendShapeWeight.Clear();
			string objName = text + "_head_00";
			AddMeshRenders(head, objName);
			objName = text + "_tongue_00";
			AddMeshRenders(head.parent.Find(objName), objName);
			objName = text + "_lowerteeth_00";
			AddMeshRenders(head.parent.Find(objName), objName);
			objName = text + "_kouqiang_00";
			AddMeshRenders(head.parent.Find(objName), objName);
		}

		/// <summary>
		/// Stores one weight per blend shape of the object's renderer, keyed by that renderer; an
		/// object without a SkinnedMeshRenderer adds nothing.
		/// </summary>
		private void AddMeshRenders(Transform obj, string objName)
		{
			List<float> list = new List<float>();
			SkinnedMeshRenderer component = obj.GetComponent<SkinnedMeshRenderer>();
			if (component != null)
			{
				for (int i = 0; i < component.sharedMesh.blendShapeCount; i++)
				{
					list.Add(component.GetBlendShapeWeight(i));
				}
				_orgBlendShapeWeight.AddOrReplace(component, list);
			}
		}

		/// <summary>
		/// Reads at least eight eye_parameter floats into a right-eye ControlParam and fills a
		/// second one from it through ToLeft. It builds a SadCircle pair when eye_tye is sad, and a
		/// Squint pair otherwise.
		/// </summary>
		private void initEyeOperate(JsonData config, AvatarGender gender, Transform humanoid)
		{
			Transform t = FindChildRecursion(humanoid, "BA_R_eye_up");
			Transform t2 = FindChildRecursion(humanoid, "BA_R_eye_down");
			Transform t3 = FindChildRecursion(humanoid, "BA_R_eye_outer01");
			Transform t4 = FindChildRecursion(humanoid, "BA_R_eye_inner01");
			Transform t5 = FindChildRecursion(humanoid, "BA_L_eye_up");
			Transform t6 = FindChildRecursion(humanoid, "BA_L_eye_down");
			Transform t7 = FindChildRecursion(humanoid, "BA_L_eye_outer01");
			Transform t8 = FindChildRecursion(humanoid, "BA_L_eye_inner01");
			float[] array = new float[config["eye_parameter"].Count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = float.Parse(config["eye_parameter"][i].ToString());
			}
			ControlParam controlParam = new ControlParam(gender == AvatarGender.Female, config["eye_tye"].ToString(), array[0], array[1], array[2], array[3], array[4], array[5], array[6], array[7]);
			ControlParam controlParam2 = new ControlParam();
			controlParam.ToLeft(controlParam2, true);
			if (string.CompareOrdinal(config["eye_tye"].ToString(), "sad") == 0)
			{
				_rightEye = new SadCircle(t, t2, t3, t4, controlParam, true, true);
				// The left eye receives its inner and outer bones in the opposite order from the
				// right eye.
				_leftEye = new SadCircle(t5, t6, t8, t7, controlParam2, false, true);
			}
			else
			{
				_rightEye = new Squint(t, t2, t3, t4, controlParam, true, true);
				_leftEye = new Squint(t5, t6, t8, t7, controlParam2, false, true);
			}
		}

		/// <summary>
		/// Builds one Kframes entry per frame below _frameCount by linear interpolation between
		/// consecutive kframes, divided by 100. For example, keys at frame 0 weight 0 and frame 10
		/// weight 50 give frame 5 a weight of (0 + 50*5/10)/100 = 0.25.
		/// </summary>
		private void initScenarioMap(JsonData config)
		{
			scenarioMap.Clear();
			int keyIndex = 0;
			int frame = int.Parse(config["kframes"][keyIndex]["frame"].ToString());
			int weight = int.Parse(config["kframes"][keyIndex]["weight"].ToString());
			// When no next key exists, int.MaxValue makes the weight stay constant, because
			// nextWeight - weight becomes 0.
			int nextFrame = int.MaxValue;
			int nextWeight = weight;
			if (config["kframes"].Count > keyIndex + 1)
			{
				nextFrame = int.Parse(config["kframes"][keyIndex + 1]["frame"].ToString());
				nextWeight = int.Parse(config["kframes"][keyIndex + 1]["weight"].ToString());
			}
			for (int i = 0; (float)i < _frameCount; i++)
			{
				if (i >= nextFrame)
				{
					frame = nextFrame;
					weight = nextWeight;
					keyIndex++;
					if (config["kframes"].Count > keyIndex + 1)
					{
						nextFrame = int.Parse(config["kframes"][keyIndex + 1]["frame"].ToString());
						nextWeight = int.Parse(config["kframes"][keyIndex + 1]["weight"].ToString());
					}
					else
					{
						nextFrame = int.MaxValue;
						nextWeight = weight;
					}
				}
				scenarioMap.Add(new Kframes(i, ((float)weight + 1f * (float)(nextWeight - weight) * (float)(i - frame) / (float)(nextFrame - frame)) / 100f));
			}
			// Needs eyelid_blur to read True and a path set through setTexture. The 1024 by 1024
			// texture is created once and reused, and LoadImage resizes it to the file's image.
			if (config["eyelid_blur"].ToString() == "True" && targetTexture != "")
			{
				if (blurTexture == null)
				{
					blurTexture = new Texture2D(1024, 1024, TextureFormat.RGBA32, false);
				}
				Texture2D texture2D = blurTexture;
				texture2D.LoadImage(File.ReadAllBytes(targetTexture));
				head_material.SetTexture("_MainTex", texture2D);
			}
		}

		/// <summary>
		/// Rewinds playback to the first frame and returns the eyes to rest when a schedule exists.
		/// </summary>
		public void Reset()
		{
			current = 0;
			if (head != null && scenarioMap.Count > 0)
			{
				clearExpression();
			}
		}

		/// <summary>
		/// Restores the saved main texture, drops the second normal texture, resets the eyes and
		/// the recorded blend shapes, and empties the schedule.
		/// </summary>
		public void Clear()
		{
			if (head_material != null)
			{
				if (sourceTexture != null)
				{
					head_material.SetTexture("_MainTex", sourceTexture);
				}
				head_material.SetTexture("_MainNormalTex_2", null);
			}
			if (head != null)
			{
				clearExpression();
			}
			clearBlendshape();
			scenarioMap.Clear();
		}

		/// <summary>
		/// Applies, in order, every scheduled weight whose frame has been reached since the last
		/// call. A frame of zero or less rewinds first, so looping playback restarts the schedule.
		/// </summary>
		public void Update(float frame)
		{
			if (frame <= 0f)
			{
				Reset();
			}
			if (scenarioMap.Count == 0 || current >= scenarioMap.Count)
			{
				return;
			}
			while (current < scenarioMap.Count && frame >= (float)scenarioMap[current].frame)
			{
				setExpression(scenarioMap[current].GetWeigtht());
				current++;
			}
		}

		public void setExpression(float weight)
		{
			if (_leftEye != null)
			{
				_leftEye.DoChange(weight);
			}
			if (_rightEye != null)
			{
				_rightEye.DoChange(weight);
			}
		}

		public void clearExpression()
		{
			if (_leftEye != null)
			{
				_leftEye.Reset();
			}
			if (_rightEye != null)
			{
				_rightEye.Reset();
			}
		}

		/// <summary>
		/// Stores an image path for the next init and clears the cached head setup, so init redoes
		/// the lookup and saves the main texture again.
		/// </summary>
		public void setTexture(string texture2D)
		{
			prefix = "";
			sourceTexture = null;
			targetTexture = texture2D;
		}

		private void clearBlendshape()
		{
			foreach (KeyValuePair<SkinnedMeshRenderer, List<float>> item in _orgBlendShapeWeight)
			{
				SkinnedMeshRenderer key = item.Key;
				List<float> value = item.Value;
				if (key != null)
				{
					for (int i = 0; i < key.sharedMesh.blendShapeCount; i++)
					{
						key.SetBlendShapeWeight(i, value[i]);
					}
				}
			}
		}

		/// <summary>
		/// Depth-first search over descendants that returns the first transform with the given
		/// name, or null.
		/// </summary>
		internal Transform FindChildRecursion(Transform t, string name)
		{
			foreach (Transform item in t)
			{
				if (item.name == name)
				{
					return item;
				}
				Transform transform = FindChildRecursion(item, name);
				if (transform != null)
				{
					return transform;
				}
			}
			return null;
		}

		private class Kframes
		{
			public int frame;

			public Eyes[] eyes;

			public Kframes(int frame, float weight)
			{
				this.frame = frame;
				eyes = new Eyes[1]
				{
					new Eyes()
				};
				eyes[0].weight = weight;
			}

			public float GetWeigtht()
			{
				if (eyes.Length != 0)
				{
					return eyes[0].weight;
				}
				return 0f;
			}
		}

		private class Eyes
		{
			public float weight;

			public int eye_id;
		}
	}
}
