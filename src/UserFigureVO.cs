/*
 * Holds a user's avatar figure as received in serialized form: gender, body images, face textures,
 * makeup and material lists, and a JSON string of extra face parameters. Accessors work out
 * texture URLs and makeup subsets for each quality level. They parse extraParams once into a
 * cached dictionary for the pupil and mouth blend-shape values, and build download descriptors for
 * the face and eyebrow textures. The makeup and material lists are created empty on first read, so
 * these properties never return null.
 */
using Avatar;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
[Serializable]
public class UserFigureVO
{
    public long userId;
    public string fullBodyImg;
    public int gender;

    /**
     * @brief 半身照
     */
    public string halfBodyImg;
    public string headBodyImg;
    public long groupId;
    private List<FigureMakeup> _makeup;
    private List<FigureMaterial> _materialList;
    public string skeletonParams;
    /**
     * @brief 这里主要放脸型的一些数据（如瞳孔大小），是一个json字符串 比如{\"left_pupil_diameter\":1,\"right_pupil_diameter\":1}
     */
    public string extraParams;
    public string textureUrl;
    public string eyebrowTextureUrl;
    public string initNickName;
    public string materialSetting;
    public int headFigureNum;
    public GenderType Gender
    {
        get
        {
            // Any stored number other than Boy's reads as Girl, and the setter stores the enum's
            // number.
            return gender == (int)GenderType.Boy ? GenderType.Boy : GenderType.Girl;
        }
        set
        {
            gender = (int)value;
        }
    }

    public Avatar.AvatarGender AvatarGender
    {
        get
        {
            return Gender == GenderType.Boy ? Avatar.AvatarGender.Male : AvatarGender.Female;
        }
    }

    public List<FigureMakeup> makeup
    {
        get
        {
            // Reading makeup when nothing was set creates an empty list and keeps it. materialList
            // below works the same way.
            return _makeup ?? (_makeup = new List<FigureMakeup>());
        }
        set { _makeup = value; }
    }

    public List<FigureMaterial> materialList
    {
        get
        {
            return _materialList ?? (_materialList = new List<FigureMaterial>());
        }
        set { _materialList = value; }
    }

    public long lastUpdateTime;

    /// <summary>
    /// True as soon as any material resolves to the Hair part, and false for an empty list.
    /// </summary>
    public bool ContainsHair
    {
        get
        {
            var result = false;
            foreach (var materialItem in materialList)
            {
                if (materialItem.keyType == AvatarPart.Hair)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Medium and Low insert _128x128 before the last dot, so a/b.png becomes a/b_128x128.png. A
    /// URL with no dot, or a null or empty one, comes back unchanged.
    /// </summary>
    public string TextureUrl(QualityLevel level = QualityLevel.High)
    {
        if (string.IsNullOrEmpty(textureUrl))
        {
            return textureUrl;
        }
        switch (level)
        {
            case QualityLevel.Medium:case QualityLevel.Low:
            {
                var index = textureUrl.LastIndexOf(".", StringComparison.Ordinal);
                if (index < 0)
                {
                    return textureUrl;
                }
                var first = textureUrl.Substring(0, index);
                var second = textureUrl.Substring(index + 1, textureUrl.Length - index - 1);
                return first+"_128x128."+second;
            }
        }
        return textureUrl;
    }

    /// <summary>
    /// Uses the same 64x64 query suffix as FigureMakeup.TextureUrl, here for the eyebrow texture.
    /// </summary>
    public string EyeBrowTextureUrl(QualityLevel level = QualityLevel.High)
    {
        if (string.IsNullOrEmpty(eyebrowTextureUrl))
        {
            return eyebrowTextureUrl;
        }
        switch (level)
        {
            case QualityLevel.Medium:
            case QualityLevel.Low:
            {
                 return eyebrowTextureUrl + "?imageView2/0/w/64/h/64";
            }
        }
        return eyebrowTextureUrl;
    }

    /// <summary>
    /// Medium and Low return a new list with only the blusher, bronze, lipstick and eyebrow
    /// entries. High returns the stored list itself, so changes to it change this object.
    /// </summary>
    public List<FigureMakeup> Makeup(QualityLevel qualityLevel = QualityLevel.High)
    {
        switch (qualityLevel)
        {
            case QualityLevel.Low:
            case QualityLevel.Medium:
            {
                var lowPart = new List<AvatarPart>
                {
                    AvatarPart.Blusher, 
                    AvatarPart.Bronze, 
                    AvatarPart.Lipstick, 
                    AvatarPart.EyeBrow
                };
                return makeup == null || makeup.Count <= 0 ? makeup : makeup.Where(data => lowPart.Exists(tmpKeyType => data.keyType == tmpKeyType)).ToList();
            }
        }
        return makeup;
    }

    private Dictionary<string, float> _ExtraParams;
    /// <summary>
    /// Parsed once and cached. A null string, or JSON that cannot be read as string-to-float pairs,
    /// gives an empty dictionary, which is cached too, so later changes to extraParams are not
    /// seen.
    /// </summary>
    private Dictionary<string, float> ExtraParams
    {
        get
        {
            if (_ExtraParams != null)
            {
                return _ExtraParams;
            }
            if (extraParams == null)
            {
                _ExtraParams = new Dictionary<string, float>();
            }
            else
            {
                try
                {
                    _ExtraParams =JsonMapper.ToObject<Dictionary<string, float>>(extraParams);
                }
                catch (Exception)
                {
                    _ExtraParams = new Dictionary<string, float>();
                }
            }
            return _ExtraParams;
        }
    }

    /// <summary>
    /// Position 0 reads the left pupil and any other value reads the right one. A missing key gives
    /// 1.
    /// </summary>
    public float GetPupil(int position)
    {
        string tmpKey = position == 0 ? "left_pupil_diameter" : "right_pupil_diameter";
        if (ExtraParams == null || !ExtraParams.ContainsKey(tmpKey))
        {
            return 1;
        }
        return ExtraParams[tmpKey];
    }

    /// <summary>
    /// Without the keys, index stays -1 and weight stays 0. A stored id such as 3.7 is truncated to
    /// 3.
    /// </summary>
    public void GetBlendShapeWeight(out int index, out float weight)
    {
        var tmpKey = "mouth_blendshape_id";
        var weightKey = "mouth_blendshape_weight";
        var tmpExtraParams = ExtraParams;
        index = -1;
        weight = 0;
        if (tmpExtraParams == null) return;
        if (tmpExtraParams.ContainsKey(tmpKey)) index = (int)tmpExtraParams[tmpKey];
        if (tmpExtraParams.ContainsKey(weightKey)) weight = tmpExtraParams[weightKey];
    }

    public List<long> groupMaterialIdList;  /// 配套材料id

    /// <summary>
    /// True only when both lists exist and at least one group id is missing from materialIds. For
    /// example, group {1,2} with {1,3} gives true, and with {1,2,5} gives false. An empty group
    /// list gives false.
    /// </summary>
    public bool BreakSuitGroup(List<long> materialIds)
    {
        if (groupMaterialIdList == null || materialIds == null)
            return false;

        var allContained = groupMaterialIdList.All(t => materialIds.Any(b => b == t));
        //配套素材完整则不打破套装组
        if (allContained) return false;

        return true;
    }

    /// <summary>
    /// Returns null rather than an empty list when there are no materials. Otherwise each material
    /// adds one entry, in list order, with the part type the key converter reports.
    /// </summary>
    public List<AvatarPartType> BodyPartList
    {
        get
        {
            if (materialList == null || materialList.Count <= 0)
            {
                return null;
            }
            List<AvatarPartType> partList = new List<AvatarPartType>();
            foreach (var material in materialList)
            {
                var resType = AvatarPartType.Max;
                var clothesType = AvatarClothesType.Coat;
                Avatar.PartResData.ConvertClothesKeyToPartType(material.key, out resType, out clothesType);
                partList.Add(resType);
            }
            return partList;
        }
    }

    /// <summary>
    /// Wraps the eyebrow URL for the chosen quality in a descriptor keyed as the eyebrow part, with
    /// 0 and empty strings for the other arguments. FaceTextureDownData does the same for the face
    /// texture.
    /// </summary>
    public Avatar.DownloadPlugin.AssetDownloadData EyeBrownDownData(QualityLevel qualityLevel = QualityLevel.High)
    {
        var downloadUrl = EyeBrowTextureUrl(qualityLevel);
        var data = AvatarResService.DownloadData(
            0, 
            string.Empty, 
            downloadUrl, 
            AvatarPartKey.KeyString(AvatarPart.EyeBrow), 
            string.Empty);
        return data;
    }

    public Avatar.DownloadPlugin.AssetDownloadData FaceTextureDownData(QualityLevel qualityLevel = QualityLevel.High)
    {
        var downloadUrl = TextureUrl(qualityLevel);
        var data = AvatarResService.DownloadData(
            0, 
            string.Empty, 
            downloadUrl, 
            AvatarPartKey.KeyString(AvatarPart.FaceTexture), 
            string.Empty);
        return data;
    }

    /// <summary>
    /// 移除材料列表中的组合材料
    /// </summary>
    public void RemoveGroupIdsInMaterialList()
    {
        // For each group id, at most one material is removed: the first match found scanning from
        // the end. Stopping after that removal means later indexes are never read after the list
        // has shifted.
        if (groupMaterialIdList != null && materialList != null)
        {
            foreach (var groupId in groupMaterialIdList)
            {
                for (var i = materialList.Count - 1; i >= 0; i--)
                {
                    var fm = materialList[i];
                    if (fm.id == groupId)
                    {
                        materialList.Remove(fm);
                        break;
                    }
                }
            }
        }
    }
}
