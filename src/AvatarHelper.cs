/*
 * A static helper layer that most callers reach with an AvatarCharacterControl, applying makeup
 * textures, accessories, colours, alpha and face-bone sliders by switching on AvatarPart; most
 * character methods return early on a null character, but GetBoneParam, BoneValue and
 * AdjustFaceBone do not. OppositeBones takes a snapshot of four bone parameters that
 * AdjustFaceBone can later use in place of live values for face width and eye angle. CutImage
 * crops a face photo around a landmark rectangle through DoCutImage, which rewrites the landmarks
 * into the cropped frame. The rest maps download states, merges effect objects between
 * hierarchies, caches default users, and derives pair genders from a bit mask.
 */
using Avatar;
using Avatar.Model;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Avatar.DownloadPlugin;
using UnityEngine;
using XLua;

// ReSharper disable once CheckNamespace
[Hotfix]
public static class AvatarHelper
{
    public static readonly string Gift = "Gift";
    public static readonly string Suit = "Suit";
    public static readonly string ClothList = "ClothList";
    public static readonly string Anim = "Anim";

    public static UI_AvatarEditFacePanel EditFacePanel;

    /// <summary>
    /// These are the five parts that SetAlpha handles. SetDefaultAlpha loops over this list, so a
    /// part added to the SetAlpha switch must also be added here to be reset.
    /// </summary>
    public static readonly List<AvatarPart> AlphaPartList = new List<AvatarPart>()
    {
        AvatarPart.Bronze, AvatarPart.Lipstick, AvatarPart.EyeShadow, AvatarPart.Blusher, AvatarPart.Pupil
    };

    /// <summary>
    /// The field is public, so a caller can replace the list; the getter only builds the default
    /// three-item list while the field is null.
    /// </summary>
    public static List<AvatarPart> _mergePinchItems;
    public static List<AvatarPart> MergePinchItems
    {
        get
        {
            if(_mergePinchItems != null)
                return _mergePinchItems;

            _mergePinchItems = new List<AvatarPart>
            {
                AvatarPart.EyeOpen,
                AvatarPart.EyeSize,
                AvatarPart.EyeBrowHeight
            };
            return _mergePinchItems;
        }
    }
    
    /// <summary>
    /// Reads the current parameters of the two facial bones and the two eye bones and records them
    /// in a fresh AvatarPinchSetting. The returned dictionary can be passed to AdjustFaceBone so
    /// later width and angle changes use this snapshot rather than bones that may already have
    /// moved.
    /// </summary>
    public static Dictionary<string, List<double>> OppositeBones(AvatarCharacterControl characterControl)
    {
        var pinch = new AvatarPinchSetting();
        pinch.UpdateOppositeBone("BA_L_facial", GetBoneParam(characterControl, "BA_L_facial"));
        pinch.UpdateOppositeBone("BA_R_facial", GetBoneParam(characterControl, "BA_R_facial"));
        pinch.UpdateOppositeBone("A_L_eye", GetBoneParam(characterControl, "A_L_eye"));
        pinch.UpdateOppositeBone("A_R_eye", GetBoneParam(characterControl, "A_R_eye"));
        return pinch.OppositeBones;
    }

    /// <summary>
    /// For the makeup parts, a null path selects a default resource. For the accessory parts, a
    /// non-null path generates a single item and a null path restores accessories, passing keepList
    /// through. The completion handler is only forwarded in the accessory-generate case. The listed
    /// bone parts, and any part not listed, change nothing here.
    /// </summary>
    public static void GeneratePart(AvatarCharacterControl character, AvatarPart part, string path = null, long id = 0, Action<AvatarCharacterControl> generateCompleteHandler = null, List<AvatarAccessoriesType> keepList = null)
    {
        if(character == null)
            return;
        switch(part)
        {
            case AvatarPart.FaceTexture:
            {
                // A gender value of 0 picks the B variant and any other value picks A; the same
                // rule applies to the eyelash, blusher, eye shadow and lipstick defaults below.
                string defaultFace = (int)character.Gender == 0 ? HeadShaderMatData.FaceB : HeadShaderMatData.FaceA;
                character.RebuildFace(path ?? defaultFace);
                break;
            }
            case AvatarPart.EyeBrow:
            {
                character.SetEyeBrow(path ?? HeadShaderMatData.Eyebrow, id);
                break;
            }
            case AvatarPart.Pupil:
            {
                // Unlike its neighbours, the pupil has no default, so a null path reaches
                // SetEyePupil unchanged.
                character.SetEyePupil(path, id);
                break;
            }
            case AvatarPart.Bronze:
            {
                character.SetModifyFaces(path ?? HeadShaderMatData.ModifyFaces, id);
                break;
            }
            case AvatarPart.Eyelash:
            {
                string defaultEyelash = (int)character.Gender == 0 ? HeadShaderMatData.EyelashB : HeadShaderMatData.EyelashA;
                character.SetEyelash(path ?? defaultEyelash, id);
                break;
            }
            case AvatarPart.Blusher:
            {
                string defaultBlusher = (int)character.Gender == 0 ? HeadShaderMatData.BlusherB : HeadShaderMatData.BlusherA;
                character.SetBlusher(path ?? defaultBlusher, id);
                break;
            }
            case AvatarPart.EyeShadow:
            {
                string defaultShadow = (int)character.Gender == 0 ? HeadShaderMatData.EyeShadowB : HeadShaderMatData.EyeShadowA;
                character.SetEyeShadow(path ?? defaultShadow, id);
                break;
            }
            case AvatarPart.Lipstick:
            {
                string defaultLipColor = (int)character.Gender == 0 ? HeadShaderMatData.LipColorB : HeadShaderMatData.LipColorA;
                character.SetLipstick(path ?? defaultLipColor, id);
                break;
            }
            case AvatarPart.EyeLine:
            {
                var defaultEyeLine = HeadShaderMatData.EyeLine;
                character.SetEyeLine(path ?? defaultEyeLine, id);
                break;
            }
            case AvatarPart.Hair:
            case AvatarPart.Dress:
            case AvatarPart.Shoes:
            case AvatarPart.Bottoms:
            case AvatarPart.Coat:
            case AvatarPart.Sock:
            case AvatarPart.Glove:
            case AvatarPart.Necklace:
            case AvatarPart.Cap:
            case AvatarPart.Earring:
            case AvatarPart.Gloves:
            case AvatarPart.Weapon:
            case AvatarPart.Mask:
            case AvatarPart.Wings:
                // The id becomes the dictionary key, so one call generates exactly one item for
                // that id.
                if(path != null)
                {
                    var paths = new Dictionary<long, string>
                    {
                        {id, path}
                    };
                    character.GeneratePart(paths, generateCompleteHandler, false, true, AvatarLayer.PostProcessing);
                }
                else
                {
                    character.RestoreAccessories(keepList, AvatarLayer.PostProcessing);
                }

                break;
            // These slider parts are shaped through AdjustFaceBone; here they only break out
            // without touching the character.
            case AvatarPart.EyeBrowSpacing:
            case AvatarPart.EyeBrowHeight:
            case AvatarPart.LEyeBrowHeight:
            case AvatarPart.REyeBrowHeight:
            case AvatarPart.NosewingWidth:
            case AvatarPart.NoseHeight:
            case AvatarPart.NoseSize:
            case AvatarPart.MouthSize:
            case AvatarPart.MouthHeight:
            case AvatarPart.MouthThick:
            case AvatarPart.MouthMask:
                break;
            default:
            {
                return;
            }
        }
    }

    public static void SetBlendShapeWeight(AvatarCharacterControl character, int index, float weight, SmrType smrType = SmrType.head_00)
    {
        character?.SetBlendShapeWeight(index, weight, smrType);
    }

    /// <summary>
    /// Parts other than these five are ignored. Hair takes hairMaterialPath and ignores the
    /// texture, while the other parts take the texture.
    /// </summary>
    public static void SetColor(AvatarCharacterControl character, AvatarPart part, Texture texture, string hairMaterialPath = null)
    {
        if(character == null)
            return;
        switch(part)
        {
            case AvatarPart.Eye:
                character.SetEyeColor(texture);
                break;
            case AvatarPart.EyeBrow:
                character.SetBrowColor(texture);
                break;
            case AvatarPart.Eyelash:
                character.SetEyeLashColor(texture);
                break;
            case AvatarPart.EyeLine:
                character.SetEyeLineColor(texture);
                break;
            case AvatarPart.Hair:
                character.SetHairColor(hairMaterialPath);
                break;
        }
    }

    /// <summary>
    /// The input is a percentage that is clamped to 0..100 and then scaled to 0..1. For example,
    /// 150 becomes 100 and then 1.0, -5 becomes 0, and 35 becomes 0.35. Parts outside AlphaPartList
    /// fall through with no effect.
    /// </summary>
    public static void SetAlpha(AvatarCharacterControl character, AvatarPart part, float a)
    {
        if(character == null)
            return;
        if(a < 0) a = 0;
        if(a > 100) a = 100;
        float value = a / 100;
        switch(part)
        {
            case AvatarPart.Bronze:
                character.SetMoifyFacesAlpha(value);
                break;
            case AvatarPart.Lipstick:
                character.SetLipColorAlpha(value);
                break;
            case AvatarPart.EyeShadow:
                character.SetEyeShadowAlpha(value);
                break;
            case AvatarPart.Blusher:
                character.SetBlusherAlpha(value);
                break;
            case AvatarPart.Pupil:
                character.SetButyLenseAlpha(value);
                break;
        }
    }

    /// <summary>
    /// Passing 100 to SetAlpha gives 1.0, which sets every part in AlphaPartList to full strength.
    /// </summary>
    public static void SetDefaultAlpha(AvatarCharacterControl character)
    {
        if(character == null)
            return;

        foreach(var alphaPart in AlphaPartList)
        {
            SetAlpha(character, alphaPart, 100);
        }
    }

    /// <summary>
    /// The skeleton is applied first and then the eye scale. With the default scales of 1 the eyes
    /// are left at normal scale.
    /// </summary>
    public static void AdjustAllFace(AvatarCharacterControl character, Dictionary<string, List<float>> skeleton, float lScale = 1f, float rScale = 1f)
    {
        if(character == null)
            return;

        character.AdjustAllFace(skeleton);
        character.AdjustEyeScale(lScale, rScale);
    }

    /// <summary>
    /// Only the eye scale is reset to 1, 1; bone changes made through AdjustAllFace are not
    /// reverted here.
    /// </summary>
    public static void RestoreFace(AvatarCharacterControl character)
    {
        if(character == null)
            return;
        character.AdjustEyeScale(1, 1);
    }

    /// <summary>
    /// There is no null guard on the character here, so a null character throws a
    /// NullReferenceException.
    /// </summary>
    public static List<double> GetBoneParam(AvatarCharacterControl character, string part)
    {
        return character.GetBoneParam(part);
    }

    public static float BoneValue(AvatarCharacterControl character, AvatarPart part)
    {
        return character.BoneValue(part);
    }

    /// <summary>
    /// There is no null guard on the character. For FaceWidth and the eye-angle parts, each bone's
    /// parameters come from oppositeBones when that key is present, and from the live bone
    /// otherwise, checked per key, so a partial dictionary mixes snapshot and live values. Parts
    /// that are not listed do nothing.
    /// </summary>
    public static void AdjustFaceBone(AvatarCharacterControl character, AvatarPart part, float value, Dictionary<string, List<double>> oppositeBones = null)
    {
        switch(part)
        {
            case AvatarPart.FaceLength:
                character.AdjustFaceLength(value);
                break;
            case AvatarPart.FaceWidth:
                List<double> oppositeFaceLeft;
                List<double> oppositeFaceRight;
                if(oppositeBones == null || !oppositeBones.ContainsKey("BA_L_facial"))
                    oppositeFaceLeft = GetBoneParam(character, "BA_L_facial");
                else
                    oppositeFaceLeft = oppositeBones["BA_L_facial"];
                if(oppositeBones == null || !oppositeBones.ContainsKey("BA_R_facial"))
                    oppositeFaceRight = GetBoneParam(character, "BA_R_facial");
                else
                    oppositeFaceRight = oppositeBones["BA_R_facial"];
                character.AdjustFaceWidth(value, oppositeFaceLeft, oppositeFaceRight);
                break;
            case AvatarPart.JawLength:
                character.AdjustJawLength(value);
                break;
            case AvatarPart.JawWidth:
                character.AdjustJawWidth(value);
                break;
            case AvatarPart.LEyeSize:
                character.AdjustEyeSize(value, PartSide.Left);
                break;
            case AvatarPart.REyeSize:
                character.AdjustEyeSize(value, PartSide.Right);
                break;
            case AvatarPart.EyeSize:
                character.AdjustEyeSize(value, PartSide.Both);
                break;
            case AvatarPart.EyeSpacing:
                character.AdjustEyeMargin(value);
                break;
            case AvatarPart.EyeScale:
                character.SetEyeEyeScale(value, PartSide.Both);
                break;
            case AvatarPart.LEyeScale:
                character.SetEyeEyeScale(value, PartSide.Left);
                break;
            case AvatarPart.REyeScale:
                character.SetEyeEyeScale(value, PartSide.Right);
                break;
            case AvatarPart.LEyeOpen:
                character.AdjustEyeOnOff(value, PartSide.Left);
                break;
            case AvatarPart.REyeOpen:
                character.AdjustEyeOnOff(value, PartSide.Right);
                break;
            case AvatarPart.EyeOpen:
                character.AdjustEyeOnOff(value, PartSide.Both);
                break;
            case AvatarPart.LEyeAngle:
            case AvatarPart.REyeAngle:
            case AvatarPart.EyeAngle:
                // EyeAngle maps to Both and LEyeAngle to Left; anything else reaching this case,
                // which can only be REyeAngle, maps to Right.
                PartSide side = part == AvatarPart.EyeAngle ? PartSide.Both :
                    part == AvatarPart.LEyeAngle ? PartSide.Left : PartSide.Right;
                List<double> oppositeEyeLeft;
                List<double> oppositeEyeRight;
                if(oppositeBones == null || !oppositeBones.ContainsKey("A_L_eye"))
                    oppositeEyeLeft = GetBoneParam(character, "A_L_eye");
                else
                    oppositeEyeLeft = oppositeBones["A_L_eye"];
                if(oppositeBones == null || !oppositeBones.ContainsKey("A_R_eye"))
                    oppositeEyeRight = GetBoneParam(character, "A_R_eye");
                else
                    oppositeEyeRight = oppositeBones["A_R_eye"];
                character.AdjustEyeAngle(value, oppositeEyeLeft, oppositeEyeRight, side);
                break;
            case AvatarPart.EyeBrowSpacing:
                character.AdjustEyeBrowSpacing(value);
                break;
            case AvatarPart.LEyeBrowHeight:
                character.AdjustEyeBrowHeight(value, PartSide.Left);
                break;
            case AvatarPart.REyeBrowHeight:
                character.AdjustEyeBrowHeight(value, PartSide.Right);
                break;
            case AvatarPart.EyeBrowHeight:
                character.AdjustEyeBrowHeight(value, PartSide.Both);
                break;
            case AvatarPart.NosewingWidth:
                character.AdjustNosewingWidth(value);
                break;
            case AvatarPart.NoseHeight:
                character.AdjustNoseHeight(value);
                break;
            case AvatarPart.NoseSize:
                character.AdjustNoseSize(value);
                break;
            case AvatarPart.MouthSize:
                character.AdjustMouthSize(value);
                break;
            case AvatarPart.MouthHeight:
                character.AdjustMouthHeight(value);
                break;
            case AvatarPart.MouthThick:
                character.AdjustMouthThick(value);
                break;
        }
    }

    /// <summary>
    /// This relies on the declaration order of AvatarPart: every member from FaceLength through
    /// EyeLine counts as Head, and every member from Hair through Wings counts as Body. Inserting
    /// or reordering enum members changes the result.
    /// </summary>
    public static AvartPartBelongType BelongPart(AvatarPart part)
    {
        if(part >= AvatarPart.FaceLength && part <= AvatarPart.EyeLine)
            return AvartPartBelongType.Head;
        if(part >= AvatarPart.Hair && part <= AvatarPart.Wings)
            return AvartPartBelongType.Body;
        return AvartPartBelongType.Unknown;
    }

    /// <summary>
    /// 过滤displayed=false的item
    /// </summary>
    public static List<T> FilterDisplayList<T>(List<T> list)
    {
        // The index only advances when an item is kept, because Remove shifts the later items
        // down. For example, with [a shown, b hidden, c shown], i goes to 1, b is removed, the
        // count drops to 2, and c at index 1 is kept.
        var i = 0;
        var count = list.Count;
        while(i < count)
        {
            var item = list[i];
            // The property is looked up on the static type T, not on the item's runtime type. If
            // it is missing or not a bool, the cast or call throws, the exception is logged, and
            // the item is kept as shown.
            var type = typeof(T);
            var show = true;
            try
            {
                show = (bool)type.GetProperty("displayed").GetValue(item);
            }
            catch(Exception e)
            {
                Console.WriteLine(e);
            }

            if(!show)
            {
                list.Remove(item);
                count--;
            }
            else
            {
                i++;
            }
        }

        // The input list itself is modified and returned, so the caller's list loses the hidden
        // items.
        return list;
    }

    /// <summary>
    /// The landmarks JSON is parsed, and DoCutImage both crops the image and shifts the parsed
    /// landmarks in place; that is why serialising the same object yields newLandmarks. The crop is
    /// encoded as JPEG at quality 75 and written to a temporary path. The texture is destroyed only
    /// after the bytes are written, and unused assets are then unloaded.
    /// </summary>
    public static void CutImage(Texture2D origin, string landmarks, out string cutImagefilePath, out string newLandmarks)
    {
        var myDataVo = JsonMapper.ToObject<StLandmarkData>(landmarks);
        Texture2D target;
        DoCutImage(out target, origin, myDataVo);
        var path = ABDownloadCfg.TempDownloadPath() + ".png";
        File.WriteAllBytes(path, target.EncodeToJPG(75));
        cutImagefilePath = path;
        newLandmarks = JsonMapper.ToJson(myDataVo);
        UnityEngine.Object.DestroyImmediate(target, true);
        target = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// The landmark y values are measured from the top while Unity pixel rows count from the
    /// bottom, hence height - y. The rectangle edges and each point are drawn black on a full copy
    /// of the origin. Apply is not called here, so the caller must apply the texture before it
    /// shows on the GPU.
    /// </summary>
    public static void DrawRectangle(out Texture2D texture2D, Texture2D origin, StLandmarkData myDataVo)
    {
        var width = origin.width; //获取图片的宽度
        var height = origin.height; //获取图片的高度
        var leftX = myDataVo.rect.left;
        var rightX = myDataVo.rect.right;
        var topY = myDataVo.rect.top;
        var bottomY = myDataVo.rect.bottom;
        texture2D = new Texture2D(width, height); //新建一个用于保存截取的图片的对象。
        var colors = origin.GetPixels(0, 0, width, height); //将要截取的像素保存到color的矩阵中
        texture2D.SetPixels(0, 0, width, height, colors); //将像素值写入到texture2D中
        for(var y = topY; y < bottomY; y++)
        {
            texture2D.SetPixel(leftX, height - y, Color.black);
            texture2D.SetPixel(rightX, height - y, Color.black);
        }

        for(var x = leftX; x < rightX; x++)
        {
            texture2D.SetPixel(x, height - bottomY, Color.black);
            texture2D.SetPixel(x, height - topY, Color.black);
        }
        foreach(var st in myDataVo.pointsArray)
        {
            texture2D.SetPixel((int)st.x, (int)(height - st.y), Color.black);
        }
    }

    /// <summary>
    /// The face rectangle is widened by half its width on each side, by 80% of its height above the
    /// top, and by 60% below the bottom, and is then clamped to the image bounds. Integer division
    /// truncates first, so a width of 95 gives 95/10*5 = 45.
    /// </summary>
    public static void DoCutImage(out Texture2D target, Texture2D origin, StLandmarkData myDataVo)
    {
        var x = Math.Abs(myDataVo.rect.left - myDataVo.rect.right); //x轴的长度
        var y = Math.Abs(myDataVo.rect.top - myDataVo.rect.bottom); //y轴的长度
        var xOff = x / 10 * 5;
        var xOff1 = x / 10 * 5;
        var yOff = y / 10 * 8;
        var yOff1 = y / 10 * 6;
        var imgWidth = x + xOff + xOff1;
        var imgHeight = y + yOff + yOff1;
        // Worked example: a 1000x1000 image with a rect of left 400, right 600, top 300 and bottom
        // 500 gives x = y = 200, xOff = 100, yOff = 160 and yOff1 = 120. The crop is then left
        // 300, Unity row start 380, right 700 and bottom1 140, so the crop is 400 wide and 480
        // high.
        var left = Math.Max(myDataVo.rect.left - xOff, 0);
        // This converts the bottom edge of the expanded box from top-based rows to Unity's
        // bottom-based row start.
        var top = Math.Max(origin.height - myDataVo.rect.bottom - yOff1, 0);
        var right = Math.Min(myDataVo.rect.right + xOff1, origin.width);
        var bottom1 = Math.Max(myDataVo.rect.top - yOff, 0);
        var bottom0 = origin.height - bottom1;
        // The width and height are recomputed from the clamped edges, so the values computed just
        // above are replaced.
        imgWidth = right - left;
        imgHeight = bottom0 - top;
        var bottomY = bottom1;
        target = new Texture2D(imgWidth, imgHeight); //新建一个用于保存截取的图片的对象。
        var colors = origin.GetPixels(left, top, imgWidth, imgHeight); //将要截取的像素保存到color的矩阵中
        target.SetPixels(0, 0, imgWidth, imgHeight, colors); //将像素值写入到target中
        // The landmarks are shifted into the crop's top-based frame; in the example the rect
        // becomes left 100, right 300, top 160 and bottom 360.
        myDataVo.rect.left -= left;
        myDataVo.rect.right -= left;
        myDataVo.rect.top -= bottomY;
        myDataVo.rect.bottom -= bottomY;
        foreach(var cStPoint in myDataVo.pointsArray)
        {
            cStPoint.x = cStPoint.x - left;
            cStPoint.y = cStPoint.y - bottomY;
        }
        target.Apply();
    }

    /// <summary>
    /// The order is: the model service logs out, all characters leave, and then the player's own
    /// character, if present, has all accessories restored (with no keep list), followed by the
    /// body and the head.
    /// </summary>
    public static void DoLogout()
    {
        Singleton<AvatarModelService>.Instance.DoLogout();
        AvCharacterCompany.Instance.AllLeave();
        var myCharacter = AvCharacterCompany.Instance.MyCharacter;
        if(myCharacter != null)
        {
            myCharacter.RestoreAccessories(null, AvatarLayer.PostProcessing);
            myCharacter.RestoreBody();
            myCharacter.RestoreHead();
        }
    }

    /// <summary>
    /// The result is Finished only for a non-empty list in which every item is Finished. A null or
    /// empty list, or any item still Initial or Progressing, reports Error.
    /// </summary>
    public static ResDownloadState SuitDownloadStatus(List<ResDownloadResult> list)
    {
        if(list == null || list.Count == 0)
            return ResDownloadState.Error;
        return list.Any(item => item.DownloadState != ResDownloadState.Finished) ? ResDownloadState.Error : ResDownloadState.Finished;
    }

    /// <summary>
    /// Files are keyed by Extra parsed as a long, and a null Extra becomes 0. For duplicate keys
    /// the first item wins. A non-numeric Extra makes long.Parse throw a FormatException.
    /// </summary>
    public static Dictionary<long, string> ClothFilePaths(List<ResDownloadResult> list)
    {
        if(list == null || list.Count == 0)
            return new Dictionary<long, string>();
        var result = new Dictionary<long, string>();
        foreach(var item in list)
        {
            var category = item.Extra != null ? long.Parse(item.Extra) : 0;
            if(!result.ContainsKey(category))
                result.Add(category, item.FullName);
        }

        return result;
    }

    /// <summary>
    /// TimeZone.ToLocalTime treats the unspecified-kind 1970 date as UTC and shifts it to local
    /// time. Subtracting it from the local DateTime.Now therefore counts seconds since the Unix
    /// epoch, and the cast truncates any fraction.
    /// </summary>
    public static long TotalSecondsFrom1970()
    {
        var epoch = TimeZone.CurrentTimeZone.ToLocalTime
            (new DateTime(1970, 1, 1));
        var past = DateTime.Now - epoch;
        return (long)past.TotalSeconds;
    }

    /// <summary>
    /// Any state that is not listed falls back to Initial.
    /// </summary>
    public static ResDownloadState ExchangeStatus(this ResLocalState state)
    {
        switch(state)
        {
            case ResLocalState.Downloading:
                return ResDownloadState.Progressing;
            case ResLocalState.Local:
                return ResDownloadState.Finished;
            case ResLocalState.Remote:
                return ResDownloadState.Initial;
        }

        return ResDownloadState.Initial;
    }

    /// <summary>
    /// Both Initial and Error map to Remote, so a round trip from Error through Remote comes back
    /// as Initial.
    /// </summary>
    public static ResLocalState ExchangeStatus(ResDownloadState state)
    {
        switch(state)
        {
            case ResDownloadState.Progressing:
                return ResLocalState.Downloading;
            case ResDownloadState.Finished:
                return ResLocalState.Local;
            case ResDownloadState.Initial:
            case ResDownloadState.Error:
                return ResLocalState.Remote;
        }

        return ResLocalState.Remote;
    }

    /// <summary>
    /// The children of b are matched to the children of a by name. Matches recurse, and unmatched
    /// children whose names start with fx_ are cloned under a, inactive, keeping their local
    /// transform, and collected in rs. Other unmatched children and their subtrees are skipped.
    /// </summary>
    public static void PolishingObject(Transform a, Transform b, List<GameObject> rs)
    {
        for(var i = 0; i < b.childCount; i++)
        {
            var cb = b.GetChild(i);
            var ca = a.Find(cb.name);
            if(ca == null)
            {
                if(cb.name.StartsWith("fx_"))
                {
                    var obj = UnityEngine.Object.Instantiate(cb.gameObject);
                    obj.transform.SetParent(a, false);
                    obj.SetActive(false);
                    rs.Add(obj);
                }
            }
            else
            {
                PolishingObject(ca, cb, rs);
            }
        }
    }

    /// <summary>
    /// Each default user is built once on first request and the same instance is returned
    /// afterwards, so changes a caller makes to it persist across calls.
    /// </summary>
    private static UserVO _defaultBoy;
    private static UserVO _defaultGirl;

    public static UserVO DefaultBoy()
    {
        if(_defaultBoy != null)
            return _defaultBoy;
        _defaultBoy = new UserVO
        {
            id = -1,
            gender = GenderType.Boy,
            figure = new UserFigureVO
            {
                gender = 1,
                headBodyImg = "https://static.example/img/faceshop/20191112/1144/ae0d18ce04fe11ea932f0a58ac120487.png",
                fullBodyImg = "https://static.example/img/faceshop/20191112/1144/ae260a1404fe11ea932f0a58ac120487.png",
                halfBodyImg = "https://static.example/img/faceshop/20191112/1144/ae2ccfac04fe11ea932f0a58ac120487.png"
            }
        };
        return _defaultBoy;
    }

    public static UserVO DefaultGirl()
    {
        if(_defaultGirl != null)
            return _defaultGirl;
        _defaultGirl = new UserVO
        {
            id = -2,
            gender = GenderType.Girl,
            figure = new UserFigureVO
            {
                gender = 2,
                headBodyImg = "https://static.example/img/faceshop/20191112/1146/111333f404ff11ea99970a58ac120487.png",
                fullBodyImg = "https://static.example/img/faceshop/20191112/1146/110acca004ff11ea99970a58ac120487.png",
                halfBodyImg = "https://static.example/img/faceshop/20191112/1146/10d4f17a04ff11ea99970a58ac120487.png"
            }
        };
        return _defaultGirl;
    }

    /// <summary>
    /// Each bit of the mask is one allowance: 1 boy first, 2 girl first, 4 boy then boy, 8 girl
    /// then girl, 16 boy then girl, 32 girl then boy. Given the second gender, the result is the
    /// only first gender allowed with it; when both are allowed, or neither is, the result is
    /// NotSurport.
    /// </summary>
    public static void FirstGender(int applyGenderSum, ApplyGenderType currentSecondGender, out ApplyGenderType firstGender)
    {
        bool allowFirstBoy = (applyGenderSum & 1) > 0;
        bool allowFirstBoySecondBoy = (applyGenderSum & 4) > 0;
        bool allowFirstBoySecondGirl = (applyGenderSum & 16) > 0;
        bool allowFirstGirl = (applyGenderSum & 2) > 0;
        bool allowFirstGirlSecondBoy = (applyGenderSum & 32) > 0;
        bool allowFirstGirlSecondGirl = (applyGenderSum & 8) > 0;
        // Example: a mask of 36 (4|32) with a Boy second allows both, giving NotSurport, while a
        // mask of 32 alone gives Girl.
        if(currentSecondGender == ApplyGenderType.Boy)
        {
            if(allowFirstBoySecondBoy & allowFirstGirlSecondBoy)
                firstGender = ApplyGenderType.NotSurport;
            else if(allowFirstGirlSecondBoy)
                firstGender = ApplyGenderType.Girl;
            else if(allowFirstBoySecondBoy)
                firstGender = ApplyGenderType.Boy;
            else
                firstGender = ApplyGenderType.NotSurport;
        }
        else if(currentSecondGender == ApplyGenderType.Girl)
        {
            if(allowFirstBoySecondGirl & allowFirstGirlSecondGirl)
                firstGender = ApplyGenderType.NotSurport;
            else if(allowFirstGirlSecondGirl)
                firstGender = ApplyGenderType.Girl;
            else if(allowFirstBoySecondGirl)
                firstGender = ApplyGenderType.Boy;
            else
                firstGender = ApplyGenderType.NotSurport;
        }
        else if(currentSecondGender == ApplyGenderType.NotSurport)
        {
            // With no second gender chosen, the single-side bits 1 and 2 also count. For example,
            // a mask of 1 gives Boy, and a mask of 3 gives NotSurport.
            bool boyFirst = allowFirstBoy | allowFirstBoySecondBoy | allowFirstBoySecondGirl;
            bool girlFirst = allowFirstGirl | allowFirstGirlSecondBoy | allowFirstGirlSecondGirl;
            if(boyFirst & girlFirst)
                firstGender = ApplyGenderType.NotSurport;
            else if(boyFirst)
                firstGender = ApplyGenderType.Boy;
            else if(girlFirst)
                firstGender = ApplyGenderType.Girl;
            else
                firstGender = ApplyGenderType.NotSurport;
        }
        else
        {
            firstGender = ApplyGenderType.NotSurport;
        }
    }

    /// <summary>
    /// This mirrors FirstGender with the roles swapped, using the same bit meanings. For example, a
    /// mask of 16 with a Boy first gives Girl, and a mask of 20 gives NotSurport.
    /// </summary>
    public static void SecondGender(int applyGenderSum, ApplyGenderType currentFirstGender, out ApplyGenderType secondGender)
    {
        bool allowFirstBoy = (applyGenderSum & 1) > 0;
        bool allowFirstBoySecondBoy = (applyGenderSum & 4) > 0;
        bool allowFirstBoySecondGirl = (applyGenderSum & 16) > 0;
        bool allowFirstGirl = (applyGenderSum & 2) > 0;
        bool allowFirstGirlSecondBoy = (applyGenderSum & 32) > 0;
        bool allowFirstGirlSecondGirl = (applyGenderSum & 8) > 0;
        if(currentFirstGender == ApplyGenderType.Boy)
        {
            if(allowFirstBoySecondBoy & allowFirstBoySecondGirl)
                secondGender = ApplyGenderType.NotSurport;
            else if(allowFirstBoySecondGirl)
                secondGender = ApplyGenderType.Girl;
            else if(allowFirstBoySecondBoy)
                secondGender = ApplyGenderType.Boy;
            else
                secondGender = ApplyGenderType.NotSurport;
        }
        else if(currentFirstGender == ApplyGenderType.Girl)
        {
            if(allowFirstGirlSecondBoy & allowFirstGirlSecondGirl)
                secondGender = ApplyGenderType.NotSurport;
            else if(allowFirstGirlSecondGirl)
                secondGender = ApplyGenderType.Girl;
            else if(allowFirstGirlSecondBoy)
                secondGender = ApplyGenderType.Boy;
            else
                secondGender = ApplyGenderType.NotSurport;
        }
        else if(currentFirstGender == ApplyGenderType.NotSurport)
        {
            // When the first gender is open, this branch sets secondGender from which genders
            // may go second in any allowed pair.
            bool boyFirst = allowFirstBoySecondBoy | allowFirstGirlSecondBoy;
            // The single-side bits 1 and 2 play no part here, so a mask holding only those bits
            // yields NotSurport.
            bool girlFirst = allowFirstBoySecondGirl | allowFirstGirlSecondGirl;
            if(boyFirst & girlFirst)
                secondGender = ApplyGenderType.NotSurport;
            else if(boyFirst)
                secondGender = ApplyGenderType.Boy;
            else if(girlFirst)
                secondGender = ApplyGenderType.Girl;
            else
                secondGender = ApplyGenderType.NotSurport;
        }
        else
        {
            secondGender = ApplyGenderType.NotSurport;
        }
    }
}
