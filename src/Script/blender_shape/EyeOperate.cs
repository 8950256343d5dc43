/*
 * Deforms one eye's upper and lower eyelid bones toward shapes that subclasses define as curve
 * functions. The constructor stores the corner positions relative to each lid, mirroring x for the
 * left eye, and derives the circle, widths and peak that the curves use. It then selects per-bone
 * offsets for the body type and records each matching child bone with its current position as the
 * rest pose. DoChange requests fresh curves from the shared ControlParam and moves each recorded
 * bone part of the way from rest toward them. Reset returns every bone to its rest pose.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Script.blender_shape
{
    /// <summary>
    /// Subclasses supply only the three curve factories. Bone lookup, the offsets and the blend by
    /// percent all live here.
    /// </summary>
    public abstract class EyeOperate
    {
        #region 私有变量

        /// <summary>
        /// 上眼皮
        /// </summary>
        private readonly Transform _upEye;

        /// <summary>
        /// 左眼角
        /// </summary>
        protected readonly Vector3 _up_left;

        /// <summary>
        /// 右眼角
        /// </summary>
        protected readonly Vector3 _up_right;

        /// <summary>
        /// 下眼皮
        /// </summary>
        private readonly Transform _downEye;

        /// <summary>
        /// 左眼角
        /// </summary>
        protected readonly Vector3 _down_left;

        /// <summary>
        /// 右眼角
        /// </summary>
        protected readonly Vector3 _down_right;

        /// <summary>
        /// 控制参数
        /// </summary>
        private readonly ControlParam _controlParam;

        /// <summary>
        /// Subclasses use this to choose a side of the peak or a curvature. Left-eye x values are
        /// mirrored, so both eyes share one x direction.
        /// </summary>
        protected readonly bool isRightEye;
        #endregion
        
        #region 公用变量
        
        /// <summary>
        /// 上眼角左坐标x
        /// </summary>
        public float up_x1;
        
        /// <summary>
        /// 上眼角左坐标y
        /// </summary>
        public float up_y1;

        /// <summary>
        /// 上眼角左坐标z
        /// </summary>
        public float up_z1;

        /// <summary>
        /// 上眼角右坐标x
        /// </summary>
        public float up_x2;

        /// <summary>
        /// 上眼角右坐标y
        /// </summary>
        public float up_y2;
        
        /// <summary>
        /// 上眼角右坐标z
        /// </summary>
        public float up_z2;
        
        /// <summary>
        /// 上眼角左右坐标中点x
        /// </summary>
        public float up_x0;

        /// <summary>
        /// 上眼角左右坐标中点y
        /// </summary>
        public float up_y0;
        
        /// <summary>
        /// 下眼角左坐标x
        /// </summary>
        public float down_x1;
        
        /// <summary>
        /// 下眼角左坐标y
        /// </summary>
        public float down_y1;

        /// <summary>
        /// 下眼角左坐标z
        /// </summary>
        public float down_z1;

        /// <summary>
        /// 下眼角右坐标x
        /// </summary>
        public float down_x2;

        /// <summary>
        /// 下眼角右坐标y
        /// </summary>
        public float down_y2;

        /// <summary>
        /// 下眼角右坐标z
        /// </summary>
        public float down_z2;

        /// <summary>
        /// 下左右坐标中点x
        /// </summary>
        public float down_x0;

        /// <summary>
        /// 下左右坐标中点y
        /// </summary>
        public float down_y0;

        /// <summary>
        /// r is the radius of the circle whose diameter joins the two upper corners, and rr is its
        /// square, which the circle curves use.
        /// </summary>
        public float r;

        public float rr;
        

        /// <summary>
        /// Both widths are left corner x minus right corner x, and the corner-to-corner curves
        /// divide by them. Corners that share an x make that float division give infinity or NaN.
        /// </summary>
        public float down_width;
        
        public float up_width;


        /// <summary>
        /// The peak of the upper lid on the circle. It is set only when the constructor runs with
        /// isRun false and otherwise stays 0.
        /// </summary>
        public float c_x;

        public float c_y;

        #endregion

        #region 抽象方法

        /// <summary>
        /// 获取上眼皮计算公式Y轴
        /// </summary>
        /// <returns></returns>
        protected abstract Func<Vector3, float> GetUpFuncY(ControlParam param);
        
        /// <summary>
        /// 获取下眼皮计算公式Y轴
        /// </summary>
        /// <returns></returns>
        protected abstract Func<Vector3, float> GetDownFuncY(ControlParam param);
        
        /// <summary>
        /// 获取下眼皮计算公式Z轴
        /// </summary>
        /// <returns></returns>
        protected abstract Func<Vector3, float> GetDownFuncZ(ControlParam param);

        #endregion
        
        #region 参考骨骼信息
        
        /// <summary>
        /// 上眼皮骨骼列表
        /// </summary>
        private readonly List<BoneInfo> upBoneList = new List<BoneInfo>();

        /// <summary>
        /// 下眼皮骨骼列表
        /// </summary>
        private readonly List<BoneInfo> downBoneList = new List<BoneInfo>();

        /// <summary>
        /// 骨骼偏移量
        /// </summary>
        private Dictionary<string, Vector3> boneOffset = new Dictionary<string, Vector3>();

        /// <summary>
        /// 初始化骨骼偏移量
        /// </summary>
        private void initBoneOffset(bool is_female)
        {
            // Offsets are keyed by bone name, and only bones named here are ever recorded or
            // moved. Each left-eye entry repeats the right-eye entry with x negated.
            // Dictionary.Add throws on a repeated key, so this runs once, from the constructor, on
            // an empty dictionary.
            if (is_female)
            {
                boneOffset.Add("BA_R_eye_up_13", new Vector3(0.00094f, 0.00036f, 0));
                boneOffset.Add("BA_R_eye_up_11", new Vector3(0.00103f, 0.00019f, 0));
                boneOffset.Add("BA_R_eye_up_10", new Vector3(0.00081f, 0.00036f, 0));
                boneOffset.Add("BA_R_eye_up_09", new Vector3(0.00051f, 0.00039f, 0));
                boneOffset.Add("BA_R_eye_up_08", new Vector3(0.00041f, 0.00045f, 0));
                boneOffset.Add("BA_R_eye_up_07", new Vector3(0.00009f, 0.00036f, 0));
                boneOffset.Add("BA_R_eye_up_06", new Vector3(-0.00015f, 0.00022f, 0));
                boneOffset.Add("BA_R_eye_up_05", new Vector3(-0.00018f, 0.00015f, 0));
                boneOffset.Add("BA_R_eye_up_04", new Vector3(-0.00016f, 0.00031f, 0));
                boneOffset.Add("BA_R_eye_up_03", new Vector3(-0.0003f, 0.00019f, 0));
                // A zero offset still gets the bone recorded and moved; its curve is simply
                // evaluated at its own position.
                boneOffset.Add("BA_R_eye_up_14", new Vector3(0, 0, 0));
                boneOffset.Add("BA_R_eye_down_wide03", new Vector3(0.00057f, -0.00013f, 0));
                boneOffset.Add("BA_R_eye_down_13", new Vector3(0.00034f, -0.00017f, 0));
                boneOffset.Add("BA_R_eye_down_14", new Vector3(0.00057f, -0.0001f, 0));
                boneOffset.Add("BA_R_eye_down_15", new Vector3(0.00049f, -0.00017f, 0));
                boneOffset.Add("BA_R_eye_down_16", new Vector3(0.00037f, -0.00027f, 0));
                boneOffset.Add("BA_R_eye_down_17", new Vector3(0.00026f, -0.0003f, 0));
                boneOffset.Add("BA_R_eye_down_18", new Vector3(0.00009f, -0.00046f, 0));
                boneOffset.Add("BA_R_eye_down_19", new Vector3(-0.00007f, -0.00037f, 0));
                boneOffset.Add("BA_R_eye_down_20", new Vector3(-0.00011f, -0.00029f, 0));
                boneOffset.Add("BA_R_eye_down_21", new Vector3(-0.0003f, -0.0004f, 0));
                boneOffset.Add("BA_R_eye_down_22", new Vector3(-0.00043f, -0.00042f, 0));
                boneOffset.Add("BA_R_eye_down_wide23", new Vector3(0, 0, 0));

                boneOffset.Add("BA_L_eye_up_13", new Vector3(-0.00094f, 0.00036f, 0));
                boneOffset.Add("BA_L_eye_up_11", new Vector3(-0.00103f, 0.00019f, 0));
                boneOffset.Add("BA_L_eye_up_10", new Vector3(-0.00081f, 0.00036f, 0));
                boneOffset.Add("BA_L_eye_up_09", new Vector3(-0.00051f, 0.00039f, 0));
                boneOffset.Add("BA_L_eye_up_08", new Vector3(-0.00041f, 0.00045f, 0));
                boneOffset.Add("BA_L_eye_up_07", new Vector3(-0.00009f, 0.00036f, 0));
                boneOffset.Add("BA_L_eye_up_06", new Vector3(0.00015f, 0.00022f, 0));
                boneOffset.Add("BA_L_eye_up_05", new Vector3(0.00018f, 0.00015f, 0));
                boneOffset.Add("BA_L_eye_up_04", new Vector3(0.00016f, 0.00031f, 0));
                boneOffset.Add("BA_L_eye_up_03", new Vector3(0.0003f, 0.00019f, 0));
                boneOffset.Add("BA_L_eye_up_14", new Vector3(0, 0, 0));
                boneOffset.Add("BA_L_eye_down_wide03", new Vector3(-0.00057f, -0.00013f, 0));
                boneOffset.Add("BA_L_eye_down_13", new Vector3(-0.00034f, -0.00017f, 0));
                boneOffset.Add("BA_L_eye_down_14", new Vector3(-0.00057f, -0.0001f, 0));
                boneOffset.Add("BA_L_eye_down_15", new Vector3(-0.00049f, -0.00017f, 0));
                boneOffset.Add("BA_L_eye_down_16", new Vector3(-0.00037f, -0.00027f, 0));
                boneOffset.Add("BA_L_eye_down_17", new Vector3(-0.00026f, -0.0003f, 0));
                boneOffset.Add("BA_L_eye_down_18", new Vector3(-0.00009f, -0.00046f, 0));
                boneOffset.Add("BA_L_eye_down_19", new Vector3(0.00007f, -0.00037f, 0));
                boneOffset.Add("BA_L_eye_down_20", new Vector3(0.00011f, -0.00029f, 0));
                boneOffset.Add("BA_L_eye_down_21", new Vector3(0.0003f, -0.0004f, 0));
                boneOffset.Add("BA_L_eye_down_22", new Vector3(0.00043f, -0.00042f, 0));
                boneOffset.Add("BA_L_eye_down_wide23", new Vector3(0, 0, 0));
            }
            else
            {
                // The other body type uses a partly different bone set. For example, up_13 and
                // up_14 appear only in the first set and up_wide02 only in this one, so bones
                // missing from the chosen set stay put.
                boneOffset.Add("BA_R_eye_up_11", new Vector3(0.00032f, 0.00009f, 0));
                boneOffset.Add("BA_R_eye_up_10", new Vector3(0.00024f, 0.00009f, 0));
                boneOffset.Add("BA_R_eye_up_09", new Vector3(0.00003f, 0.00033f, 0));
                boneOffset.Add("BA_R_eye_up_08", new Vector3(0.00004f, 0.00028f, 0));
                boneOffset.Add("BA_R_eye_up_07", new Vector3(-0.00011f, 0.00029f, 0));
                boneOffset.Add("BA_R_eye_up_06", new Vector3(-0.00007f, 0.00029f, 0));
                boneOffset.Add("BA_R_eye_up_05", new Vector3(-0.00034f, 0.00018f, 0));
                boneOffset.Add("BA_R_eye_up_04", new Vector3(-0.00041f, 0.0002f, 0));
                boneOffset.Add("BA_R_eye_up_03", new Vector3(-0.0006f, 0.00002f, 0));
                boneOffset.Add("BA_R_eye_up_wide02", new Vector3(0, 0, 0));
                boneOffset.Add("BA_R_eye_down_13", new Vector3(0.00035f, -0.00011f, 0));
                boneOffset.Add("BA_R_eye_down_14", new Vector3(0.00038f, -0.00017f, 0));
                boneOffset.Add("BA_R_eye_down_15", new Vector3(0.0003f, -0.00033f, 0));
                boneOffset.Add("BA_R_eye_down_16", new Vector3(0.00022f, -0.00036f, 0));
                boneOffset.Add("BA_R_eye_down_17", new Vector3(0.0001f, -0.00035f, 0));
                boneOffset.Add("BA_R_eye_down_18", new Vector3(0f, -0.00035f, 0));
                boneOffset.Add("BA_R_eye_down_19", new Vector3(-0.00002f, -0.00036f, 0));
                boneOffset.Add("BA_R_eye_down_20", new Vector3(-0.00005f, -0.00039f, 0));
                boneOffset.Add("BA_R_eye_down_21", new Vector3(-0.00014f, -0.00037f, 0));
                boneOffset.Add("BA_R_eye_down_22", new Vector3(-0.00021f, -0.00041f, 0));
                boneOffset.Add("BA_R_eye_down_wide23", new Vector3(0, 0, 0));

                boneOffset.Add("BA_L_eye_up_11", new Vector3(-0.00032f, 0.00009f, 0));
                boneOffset.Add("BA_L_eye_up_10", new Vector3(-0.00024f, 0.00009f, 0));
                boneOffset.Add("BA_L_eye_up_09", new Vector3(-0.00003f, 0.00033f, 0));
                boneOffset.Add("BA_L_eye_up_08", new Vector3(-0.00004f, 0.00028f, 0));
                boneOffset.Add("BA_L_eye_up_07", new Vector3(0.00011f, 0.00029f, 0));
                boneOffset.Add("BA_L_eye_up_06", new Vector3(0.00007f, 0.00029f, 0));
                boneOffset.Add("BA_L_eye_up_05", new Vector3(0.00034f, 0.00018f, 0));
                boneOffset.Add("BA_L_eye_up_04", new Vector3(0.00041f, 0.0002f, 0));
                boneOffset.Add("BA_L_eye_up_03", new Vector3(0.0006f, 0.00002f, 0));
                boneOffset.Add("BA_L_eye_up_wide02", new Vector3(0, 0, 0));
                boneOffset.Add("BA_L_eye_down_13", new Vector3(-0.00035f, -0.00011f, 0));
                boneOffset.Add("BA_L_eye_down_14", new Vector3(-0.00038f, -0.00017f, 0));
                boneOffset.Add("BA_L_eye_down_15", new Vector3(-0.0003f, -0.00033f, 0));
                boneOffset.Add("BA_L_eye_down_16", new Vector3(-0.00022f, -0.00036f, 0));
                boneOffset.Add("BA_L_eye_down_17", new Vector3(-0.0001f, -0.00035f, 0));
                boneOffset.Add("BA_L_eye_down_18", new Vector3(-0f, -0.00035f, 0));
                boneOffset.Add("BA_L_eye_down_19", new Vector3(0.00002f, -0.00036f, 0));
                boneOffset.Add("BA_L_eye_down_20", new Vector3(0.00005f, -0.00039f, 0));
                boneOffset.Add("BA_L_eye_down_21", new Vector3(0.00014f, -0.00037f, 0));
                boneOffset.Add("BA_L_eye_down_22", new Vector3(0.00021f, -0.00041f, 0));
                boneOffset.Add("BA_L_eye_down_wide23", new Vector3(0, 0, 0));
            }
            
            
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="controlParam"></param>
        /// <param name="upEye"></param>
        /// <param name="downEye"></param>
        /// <param name="isRightEye"></param>
        private protected EyeOperate(Transform upEye, Transform downEye, Transform left_p, Transform right_p, ControlParam controlParam, bool isRightEye = true, bool isRun = false)
        {
            _upEye = upEye;
            _controlParam = controlParam;
            this.isRightEye = isRightEye;
            _downEye = downEye;
            
            // All geometry below comes from corner local position minus lid local position, with z
            // dropped to 0.
            Vector3 upLocalPosition = upEye.localPosition;
            Vector3 leftLocalPosition = left_p.localPosition;
            Vector3 rightLocalPosition = right_p.localPosition;
            Vector3 downLocalPosition = downEye.localPosition;
            
            if (isRightEye)
            {
                _up_left = new Vector3(leftLocalPosition.x - upLocalPosition.x, leftLocalPosition.y - upLocalPosition.y,
                    0);
                _up_right = new Vector3(rightLocalPosition.x - upLocalPosition.x,
                    rightLocalPosition.y - upLocalPosition.y, 0);
                
                _down_left = new Vector3(leftLocalPosition.x - downLocalPosition.x,
                    leftLocalPosition.y - downLocalPosition.y, 0);
                _down_right = new Vector3(rightLocalPosition.x - downLocalPosition.x,
                    rightLocalPosition.y - downLocalPosition.y, 0);
            }
            else
            {
                // For the left eye the x difference is reversed while y is not, so the curves see
                // both eyes with x running the same way.
                _up_left = new Vector3(upLocalPosition.x - leftLocalPosition.x, leftLocalPosition.y - upLocalPosition.y,
                     0);
                _up_right = new Vector3(upLocalPosition.x - rightLocalPosition.x,
                    rightLocalPosition.y - upLocalPosition.y, 0);
                
                _down_left = new Vector3(downLocalPosition.x - leftLocalPosition.x,
                    leftLocalPosition.y - downLocalPosition.y, 0);
                _down_right = new Vector3(downLocalPosition.x - rightLocalPosition.x,
                    rightLocalPosition.y - downLocalPosition.y, 0);
            }
          
            
            // The public corner fields copy the vectors above; the z values are always 0 because
            // those vectors drop it.
            up_x1 = _up_left.x;
            up_y1 = _up_left.y;
            up_z1 = _up_left.z;

            up_x2 = _up_right.x;
            up_y2 = _up_right.y;
            up_z2 = _up_right.z;

            // rr is a quarter of the squared corner distance, that is, the squared radius of the
            // circle with the corners as its diameter. Corners (0.01, 0) and (-0.01, 0) give rr =
            // 0.0004/4 = 0.0001, r = 0.01 and a centre at (0, 0).
            rr = (float)(Math.Pow(up_x1 - up_x2, 2) + Math.Pow(up_y1 - up_y2, 2)) / 4;
            r = (float)Math.Sqrt(rr);
            up_x0 = (up_x1 + up_x2) * 0.5f;
            up_y0 = (up_y1 + up_y2) * 0.5f;

            // With the example corners, up_width is 0.01 - (-0.01) = 0.02.
            up_width = up_x1 - up_x2;


            // controlParam.c_x comes in as a fraction of the way from the left corner to the
            // right. It is overwritten with the resulting x, and c_y with the circle's height
            // there: with the example corners and 0.5, that gives c_x = 0 and c_y = 0.01. With
            // isRun true the ControlParam is left unchanged, so its values must already be
            // coordinates for the curves that read them.
            if (!isRun)
            {
                c_x = up_x1 + (up_x2 - up_x1) * controlParam.c_x;
                c_y = (float)(up_y0 + Math.Sqrt(rr - Math.Pow(c_x - up_x0, 2)));
            
                controlParam.c_x = c_x;
                controlParam.c_y = c_y;
                Debug.Log("c x,y:" + isRightEye + c_x + " " +c_y + " " +rr);
            }
            
            
            // Lower-lid corners and midpoint. down_z1 and down_z2 are never assigned and stay 0.
            down_x1 = _down_left.x;
            down_y1 = _down_left.y;
            down_x2 = _down_right.x;
            down_y2 = _down_right.y;
            down_x0 = (down_x1 + down_x2) * 0.5f;
            down_y0 = (down_y1 + down_y2) * 0.5f;

            down_width = down_x1 - down_x2;
            
            // The offsets must exist before initBoneList, because that method keeps only bones
            // whose names have an offset.
            initBoneOffset(controlParam.is_female);

            initBoneList();
        }

        /// <summary>
        /// 构造骨骼列表
        /// </summary>
        private void initBoneList()
        {
            // GetComponentsInChildren returns the lid transform itself plus its active
            // descendants. A bone is kept if its name has an offset, and its local position at
            // this moment becomes the rest pose that DoChange blends from and Reset restores.
            Transform[] upBoneArray = _upEye.GetComponentsInChildren<Transform>();
            for (int i = 0; i < upBoneArray.Length; i++)
            {
                if (boneOffset.ContainsKey(upBoneArray[i].name))
                {
                    Vector3 localPosition = upBoneArray[i].localPosition;
                    Vector3 offset = boneOffset[upBoneArray[i].name];
                    BoneInfo boneInfo = new BoneInfo(upBoneArray[i],
                        new Vector3(localPosition.x, localPosition.y, localPosition.z), offset);
                    upBoneList.Add(boneInfo);
                }
                
                
            }
            
            
            // The lower lid goes through the same name filter and rest-pose capture.
            Transform[] downBoneArray = _downEye.GetComponentsInChildren<Transform>();
            for (int i = 0; i < downBoneArray.Length; i++)
            {
                if (boneOffset.ContainsKey(downBoneArray[i].name))
                {
                    Vector3 localPosition = downBoneArray[i].localPosition;
                    Vector3 offset = boneOffset[downBoneArray[i].name];
                    BoneInfo boneInfo = new BoneInfo(downBoneArray[i],
                        new Vector3(localPosition.x, localPosition.y, localPosition.z), offset);
                    downBoneList.Add(boneInfo);
                }
            }
        }
        #endregion

        
        /// <summary>
        /// 移动骨骼
        /// </summary>
        private void MoveBone(List<BoneInfo> blist, Func<Vector3, float> funcY, Func<Vector3, float> funcZ, float percent)
        {
            // Each bone is evaluated from its stored rest position, so repeated calls do not
            // accumulate. The curve input is (local z + offset.x, local y + offset.y, local x), so
            // local z acts as the curve's horizontal axis.
            foreach (var bone in blist)
            {
                Vector3 position = bone.position;
                Vector3 offset = bone.offset;

                float newY = funcY(new Vector3(position.z + offset.x, position.y + offset.y, position.x));
                float newZ = funcZ(new Vector3(position.z + offset.x, position.y + offset.y, position.x));

                // Blends from the offset rest height toward the curve: percent 0 keeps the rest
                // height and 1 reaches the curve. For example, rest y 0.01, offset.y 0.0003, curve
                // 0.0123 and percent 0.5 give (0.0123 - 0.0103) * 0.5 + 0.0103 = 0.0113.
                newY = (newY - position.y - offset.y) * percent + position.y + offset.y;

                // The offset is taken back out before writing, so in the example the bone's y
                // becomes 0.011. funcZ's result goes to local x, while z keeps its rest value.
                bone.bone.localPosition = new Vector3(newZ, newY - offset.y, position.z);
            }
        }

        /// <summary>
        /// Fresh curve functions are built from _controlParam on every call, so parameter changes
        /// show on the next call. Both lids take their x shift from GetDownFuncZ, and percent 1
        /// applies the full shape.
        /// </summary>
        public void DoChange(float percent = 1)
        {
            MoveBone(upBoneList, GetUpFuncY(_controlParam), GetDownFuncZ(_controlParam), percent);
            MoveBone(downBoneList, GetDownFuncY(_controlParam), GetDownFuncZ(_controlParam), percent);
        }

        public void Reset()
        {
            // Writes back the rest positions recorded at construction, undoing any DoChange.
            for (int i = 0; i < upBoneList.Count; i++)
            {
                upBoneList[i].bone.localPosition = upBoneList[i].position;
            }
            for (int i = 0; i < downBoneList.Count; i++)
            {
                downBoneList[i].bone.localPosition = downBoneList[i].position;
            }
        }
    }
}
