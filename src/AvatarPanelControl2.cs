/*
 * Sets up two avatars at Start from the Inspector genders. The first, for gender2, gets a stage
 * and, once ready, points the stage camera at a RenderTexture loaded from renderTexture before
 * generating parts; the second, for gender, is requested through Service with false. Both use
 * CreateAvatarPartList, which here returns an empty dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvatarPanelControl2 : MonoBehaviour
{

    public string renderTexture = "RenderTexture/AvatarRenderTexture";

    private float _lastAngleY = 0;
    public Avatar.AvatarGender gender;
    public Avatar.AvatarGender gender2;

    void Start()
    {
        Avatar.AvCharacterCompany.Instance.SetStage(Avatar.StageType.Avatar, null, true, 1, gender2)
               .Service(true, new Avatar.AvatarRequireData(gender2), (control) =>
               {
                   // The render texture is swapped inside the callback so it applies only after
                   // the stage's character exists.
                   Avatar.AvCharacterCompany.Instance.ChangeCameraRenderTexture(ResLoader.Load<RenderTexture>(renderTexture));
                   control.GeneratePart(CreateAvatarPartList(), null, false, true, Avatar.AvatarLayer.PostProcessing);
               }, true);
        Avatar.AvCharacterCompany.Instance.Service(false, new Avatar.AvatarRequireData(gender), (control) =>
        {
            control.GeneratePart(CreateAvatarPartList(), null, false, true, Avatar.AvatarLayer.PostProcessing);
        }, true);
    }

    /// <summary>
    /// 在这里创建你想要创建的部件清单
    /// </summary>
    /// <returns></returns>
    Dictionary<long, string> CreateAvatarPartList()
    {
        return new Dictionary<long, string>();
    }

    void OnDestroy()
    {
        // Frees assets that are no longer referenced once the panel goes away.
        Resources.UnloadUnusedAssets();
    }
}
