/*
 * Drives an avatar demo panel: on Start it sets a local user with gender 2, then asks the
 * AvCharacterCompany singleton for an avatar stage tied to avatarRect and keeps the resulting
 * control in _myControl. The button handlers reuse that stored control to add parts, start a
 * two-character dance, spawn a gift prefab under the root canvas, or capture the avatar camera to
 * a PNG. PlayHumshin starts an effect, and WaitTwo replaces the stage four seconds later and then
 * aborts the effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class AvatarPanelControl : MonoBehaviour
{
	private string _singleAnimPath => System.IO.Path.Combine(Application.streamingAssetsPath, "test/hair_327_1587553057000");
	private string _doubleAnimPath => System.IO.Path.Combine(Application.streamingAssetsPath, "avatar/anim/angryy");

	private Avatar.AvatarCharacterControl _myControl;
	private List<Avatar.AvatarCharacterControl> _characterControls;
	private float _lastAngleY = 0;

	[FormerlySerializedAs("AvatarRect")] public Transform avatarRect;

    Avatar.HemshinProcesser _hemshinProcesser;

    void PlayHumshin()
    {
        var trans = Avatar.AvCharacterCompany.Instance.CharacterStage;
        _hemshinProcesser = trans.gameObject.AddComponent<Avatar.HemshinProcesser>();
        var texture = Resources.Load<Texture>("FX/Texture/fx_tex_ui_d_1") as Texture2D;
        _hemshinProcesser.Play(Avatar.AvatarGender.Male , trans.transform.position , texture);

        StartCoroutine(WaitTwo());
    }
    IEnumerator WaitTwo()
    {
        yield return new WaitForSeconds(4);

        Avatar.AvCharacterCompany.Instance.SetStage(Avatar.StageType.Avatar, avatarRect, false, 0, Avatar.AvatarGender.Female)
           .Service(true, new Avatar.AvatarRequireData(Avatar.AvatarGender.Female), control => { }, true);
       
        _hemshinProcesser.Abort(() => {
        
        });
    }

	/// <summary>
	/// 在这里创建你想要创建的部件清单
	/// </summary>
	/// <returns></returns>
	Dictionary<long, string> CreateAvatarPartList()
	{
		return new Dictionary<long, string>
		{
			{1, System.IO.Path.Combine(Application.streamingAssetsPath, "bottoms/b_basic_low2")},
			{2, System.IO.Path.Combine(Application.streamingAssetsPath, "coat/b_basic_low2")},
			{3, System.IO.Path.Combine(Application.streamingAssetsPath, "hair/b_01_low2")},
		};
	}

	private void Start()
	{
        var user = new BaseUserModel();
        user.figure = new UserFigureVO();
        user.figure.gender = 2;
       // The capture coroutine reads this gender back through the same singleton, so it must be
       // set before StartCapture runs.
       Singleton<BaseModel>.Instance.selfInfo.user = user;

        Avatar.AvCharacterCompany.Instance.SetStage(Avatar.StageType.Avatar, avatarRect, false, 1, Avatar.AvatarGender.Female)
            .Service(this.transform, new Avatar.AvatarRequireData(Avatar.AvatarGender.Female), control => { _myControl = control; }, false);
    }

	public void OnClickSimpleButton()
	{
		// Requires the Start callback to have stored _myControl; before that the field is null.
		_myControl.GeneratePart(CreateAvatarPartList(), control2 => { }, false, true, Avatar.AvatarLayer.PostProcessing);
	}

	public void OnClickDoubleButton()
	{
		Avatar.AvCharacterCompany.Instance.SetupText("Say Hello")
			.SetupStage(Avatar.StageType.Game, avatarRect, 1, Avatar.AvatarGender.Female)
			.StepDoubleDance(_doubleAnimPath, new Avatar.AvatarRequireData(Avatar.AvatarGender.Male),
				new Avatar.AvatarRequireData(Avatar.AvatarGender.Male), true, characterList =>
				{
					_characterControls = characterList;
					return false;
				},
				(result, first, second) => { }, null, false, Avatar.StageType.Message);
	}

	public void OnClickGiftButton()
	{
		var giftpath = Application.streamingAssetsPath + "/gift/rose";
		Avatar.NrAssetBundleService.Create().LoadAssetBundleFromFileSync(giftpath,
			(objects) =>
			{
				foreach (var obj in objects.Values)
				{
					// Each loaded object is parented under the canvas child named Common with
					// worldPositionStays false, then reset to local origin and unit scale.
					var icon = GameObject.Instantiate(obj, UIAdapter.RootCanvas.transform.Find("Common"), false);
					icon.transform.LocalPosition(Vector3.zero);
					icon.transform.LocalScale(Vector3.one);
				}
			});
	}

	public void OnClickCaptureButton()
	{
		StartCoroutine(StartCapture());
	}

	IEnumerator StartCapture()
	{
		// Waiting for end of frame lets the current frame finish rendering before the camera is
		// read.
		yield return new WaitForEndOfFrame();

		// The capture camera is chosen by the gender stored in Start, and the RawImage's material
		// is passed into the capture.
		var texture2D = CameraExtension.CaptureCamera(Avatar.AvCharacterCompany.Instance.FindCaptureCamera(true,false,
		(GenderType)Singleton<BaseModel>.Instance.selfInfo.user.figure.gender), new Rect(0, 0, Screen.width, Screen.height), avatarRect.GetComponent<UnityEngine.UI.RawImage>().material);

		// The file name is fixed, so each capture overwrites the previous one; the logged path
		// shows where it went.
		var save = Application.temporaryCachePath + "/test1.png";
		System.IO.File.WriteAllBytes(save, texture2D.EncodeToPNG());
		Debug.Log(save);
	}

	private void OnDestroy()
	{
		// Release runs only when a control was obtained; UnloadUnusedAssets below runs either way.
		if (_myControl != null)
		{
			_myControl.Release();
			GameObject.Destroy(transform);
		}

		Resources.UnloadUnusedAssets();
	}
}
