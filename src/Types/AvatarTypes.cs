using System;
using System.Collections.Generic;
using Avatar.Model;
using UnityEngine;

namespace Avatar
{
    /// <summary>
    /// 身体部件类型。名字与资源名中间一段相同（"x_torso_01" 解析为 Torso，ToString().ToLower() 用于匹配），不要改名。
    /// </summary>
    public enum AvatarPartType
    {
        None,
        Head,
        Skeleton,
        Torso,
        Leg,
        Foot,
        Hand,
        Sock,
        Eye,
        Mouth,
        Max
    }

    /// <summary>
    /// 左右两侧（眼睛、眉毛等成对的部位）
    /// </summary>
    public enum PartSide
    {
        Left,
        Right,
        Both
    }

    /// <summary>
    /// 头部的 SkinnedMeshRenderer。名字加性别前缀（"A_"/"B_"）即为头部物体下的子节点名。
    /// </summary>
    public enum SmrType
    {
        head_00,
        head_01,
        head_02,
        leye_00,
        reye_00
    }

    /// <summary>
    /// 形象展示的舞台（消息、形象、游戏、动作预览、音乐、预览）
    /// </summary>
    public enum StageType
    {
        None,
        Message,
        Avatar,
        Game,
        ActionPreview,
        Music,
        Preview
    }

    /// <summary>
    /// 贴图与妆容下载的清晰度
    /// </summary>
    public enum QualityLevel
    {
        High,
        Medium,
        Low
    }

    /// <summary>
    /// 形象相机动画的类型（按性别），由下标转换而来
    /// </summary>
    public enum CameraClipType
    {
        None = 0,
        Man = 1,
        Woman = 2
    }

    /// <summary>
    /// 截图裁剪的位置
    /// </summary>
    public enum CropOptions
    {
        Center,
        Custom,
        TopLeft,
        TopRight,
        BottomRight
    }

    /// <summary>
    /// 魔法表情特效的阶段：拖尾、爆炸、水花、人物
    /// </summary>
    public enum MagicStreamStep
    {
        None,
        Trail,
        Boom,
        Water,
        Character
    }

    /// <summary>
    /// 打雪仗的动作。名字即 Animator 的参数名（Trigger / Bool），值与 ActionInfo.Types.ActionType 0–10 相同。
    /// </summary>
    public enum SnowActionType
    {
        Idle = 0,
        Attack = 1,
        ReadyIdle = 2,
        ReadyLeft = 3,
        ReadyRight = 4,
        ReadyUp = 5,
        ReadyDown = 6,
        Run = 7,
        Thaw = 8,
        Icebound = 9,
        Unfreeze = 10
    }

    /// <summary>
    /// 打雪仗动作的播放方式
    /// </summary>
    public interface ISnowActionState
    {
        void Play(Animator animator, SnowActionType actionType);
    }

    /// <summary>
    /// 形象资源的加载策略（AvAssetBaseStrategy 的抽象成员）
    /// </summary>
    public interface IAvAssetLoadStrategy
    {
        void CreateAllBodyObject(string bodyDir, Action<List<PartResData>, PartResData> completeDelegate, MonoBehaviour mono = null);
        void CreateAllBodyObject(GameObject[] partList, Action<List<PartResData>, PartResData> completeDelegate, MonoBehaviour mono = null);
        void CreateAccessoriesGameObject(List<string> partList, Action<List<PartResData>, List<AccessoriesResData>> partCompleteDelegate, MonoBehaviour mono = null);
        AvatarActionObject CreateActionObject(string dir, AvatarGender gender = AvatarGender.Female);
        DoubleActionObject CreateDoubleActionObject(string dir, AvatarGender firstGender, AvatarGender secondGender);
        void CreatePartsObject(Dictionary<long, string> partList, Action<List<PartResData>, List<AccessoriesResData>> @delegate, MonoBehaviour mono = null);
    }

    /// <summary>
    /// 贴图的加载策略（Resources 或本地文件）
    /// </summary>
    public interface ILoadTextureStrategy
    {
        Texture LoadTexture(string resPath);
    }

    /// <summary>
    /// AssetBundle 加载完成：包内 GameObject 按名字；失败时为 null
    /// </summary>
    public delegate void LoadAssetCompleteDelegate(Dictionary<string, GameObject> objects);
}

namespace Script.blender_shape
{
    /// <summary>
    /// 眼睛形变的控制参数（来自配置 eye_parameter）
    /// </summary>
    public class ControlParam
    {
        public bool is_female;
        public string eyeType;

        // 上眼皮峰值点：isRun 为 false 时先是比例，EyeOperate 算成坐标后写回
        public float c_x;
        public float c_y;

        // 上眼皮两段、下眼皮的曲率
        public float up1_cur;
        public float up2_cur;
        public float down_cur;

        // 向圆弧靠拢的程度，0 为原样，1 为整段圆弧
        public float up_to_circle;
        public float down_to_circle;

        // eye_parameter 的第 8 个数，这里没有用到
        public float extra;

        public ControlParam()
        {
        }

        public ControlParam(bool is_female, string eyeType, float c_x, float c_y, float up1_cur, float up2_cur,
            float down_cur, float up_to_circle, float down_to_circle, float extra)
        {
            this.is_female = is_female;
            this.eyeType = eyeType;
            this.c_x = c_x;
            this.c_y = c_y;
            this.up1_cur = up1_cur;
            this.up2_cur = up2_cur;
            this.down_cur = down_cur;
            this.up_to_circle = up_to_circle;
            this.down_to_circle = down_to_circle;
            this.extra = extra;
        }

        /// <summary>
        /// 把右眼参数拷给左眼。左眼的内外眼角顺序与右眼相反，同样的参数即为镜像；
        /// swapCurve 为 true 时交换上眼皮两段曲率（Squint 左眼读 up2_cur）。
        /// </summary>
        public void ToLeft(ControlParam target, bool swapCurve)
        {
            target.is_female = is_female;
            target.eyeType = eyeType;
            target.c_x = c_x;
            target.c_y = c_y;
            target.up1_cur = swapCurve ? up2_cur : up1_cur;
            target.up2_cur = swapCurve ? up1_cur : up2_cur;
            target.down_cur = down_cur;
            target.up_to_circle = up_to_circle;
            target.down_to_circle = down_to_circle;
            target.extra = extra;
        }
    }

    /// <summary>
    /// 眼皮骨骼：初始局部位置与偏移
    /// </summary>
    public class BoneInfo
    {
        public Transform bone;
        public Vector3 position;
        public Vector3 offset;

        public BoneInfo(Transform bone, Vector3 position, Vector3 offset)
        {
            this.bone = bone;
            this.position = position;
            this.offset = offset;
        }
    }
}

/// <summary>
/// 形象材质模型控制（AvatarModelService 实现）
/// </summary>
public interface IMaterialsModelCtrl
{
}

/// <summary>
/// 上传形象照片的来源（原生层传来的 faceData 第一段）
/// </summary>
public enum UploadAvatarFrom
{
    Camera = 1,
    Album = 2
}

/// <summary>
/// 捏脸上传的 pinchFlag：1 照片生成，2 手动捏脸
/// </summary>
public enum UploadCatgory
{
    One = 1,
    Two = 2
}

/// <summary>
/// 一个动画资源的状态机控制器，由 FSMManager 按 resAnimName 管理
/// </summary>
public class AnimFSMCtrl
{
    public string resAnimName;
    public bool isInit;

    /// <summary>
    /// 按自身配置初始化状态机
    /// </summary>
    public void fsmConfigInitBySelf()
    {
        isInit = true;
    }

    /// <summary>
    /// 销毁状态机
    /// </summary>
    public void destroyFsmCtrl()
    {
        isInit = false;
    }
}

/// <summary>
/// 状态机的自动触发器
/// </summary>
public class FSMAutoTriggerCtrl
{
}

/// <summary>
/// 动画播放器数据
/// </summary>
public class AnimElementData
{
}

/// <summary>
/// 状态机参数
/// </summary>
public class AnimFsmData
{
}

/// <summary>
/// 形象编辑标签类型
/// </summary>
public enum AvatarTagType
{
    None
}

/// <summary>
/// 形象动作动画
/// </summary>
public class AvatarAnimationVO
{
}

/// <summary>
/// 素材来源。MaterialIdData.keyType 是 AvatarPart，本地素材在 AvatarPart 里没有自己的值，
/// AvatarPartKey 也不会给出 Local，所以现在每个素材都走下载。
/// </summary>
public static class MaterialType
{
    public const AvatarPart Local = (AvatarPart) (-1);
}
