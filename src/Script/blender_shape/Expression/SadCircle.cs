/*
 * Two eyelid shapes built on EyeOperate, each supplying curves that map a bone's horizontal
 * position to a new height. SadCircle draws the upper lid toward an arc through its corners,
 * peaking at the control point, and draws the lower lid toward a circle. Squint uses quadratics
 * through the lid corners.
 */
using System;
using UnityEngine;

namespace Script.blender_shape.Expression
{
    public class SadCircle : EyeOperate
    {
        protected override Func<Vector3, float> GetUpFuncY(ControlParam param)
        {
            return v =>
            {
                float x = v.x, y = v.y;

                // F is the upper half of the circle whose diameter joins the upper corners. With
                // corners at x 0.01 and -0.01 and y 0, F is 0.01 at x = 0. Where |x - up_x0|
                // exceeds r, Math.Sqrt returns NaN.
                var F = (float) (up_y0 + Math.Sqrt(rr - Math.Pow(x - up_x0, 2)));
                
                
                float a2 = 0;
                // The test is mirrored for the left eye, so each side of the peak param.c_x
                // keeps its own curve.
                if ((isRightEye && x >= param.c_x) || (!isRightEye && x <= param.c_x))
                {
                    // This quadratic runs through the corner (up_x1, up_y1) and the peak (c_x,
                    // c_y). At x = c_x the linear term gives up_y1 - (up_y1 - c_y) = c_y, and
                    // up1_cur sets how far it bows. param.c_x must already be a coordinate, which
                    // the base constructor writes when isRun is false.
                    a2 = param.up1_cur * (x - up_x1) * (x - param.c_x) + up_y1 + (x - up_x1) * (up_y1 - param.c_y) / (up_x1 - param.c_x);
                }
                else
                {
                    // An up2_cur below -10000 makes this side follow the circle itself.
                    if (param.up2_cur < -10000.0f)
                    {
                        a2 = (float) F;
                    }
                    else
                    {
                        a2 = param.up2_cur * (x - param.c_x) * (x - up_x2) + up_y2 + (x - up_x2) * (up_y2 - param.c_y) / (up_x2 - param.c_x);
                    }
                }

                // The curve's height relative to the circle, capped at 1, scales the bone's own
                // height; up_to_circle then blends that with the circle.
                var radio = Math.Abs(a2 / F);
                if (radio > 1)
                {
                    radio = 1;
                }

                y = (float) (y * radio);

                var percent = param.up_to_circle;
                return (float) (F * percent + y * (1 - percent));
            };
        }

        protected override Func<Vector3, float> GetDownFuncY(ControlParam param)
        {
            return v =>
            {
                float x = v.x, y = v.y;

                // The lower half of a circle centred on the lower corners' midpoint, but sized by
                // rr taken from the upper corners.
                var a2 =
                    (float)(down_y0 - Math.Sqrt(rr - Math.Pow(x - down_x0, 2)));

                var percent = param.down_to_circle;
                return (float) (a2 * percent + y * (1 - percent));
            };
        }
        
        protected override Func<Vector3, float> GetDownFuncZ(ControlParam param)
        {
            // MoveBone passes local x in as z and writes the result back to x, so this shifts x by
            // a fixed 0.001 that percent does not scale.
            return v => { return v.z - 0.001f; };
        }

        internal SadCircle(Transform upEye, Transform downEye, Transform left_p, Transform right_p, ControlParam controlParam, bool isRightEye = true, bool isRun = false)
            : base(upEye, downEye, left_p, right_p, controlParam, isRightEye, isRun) { }
    }

    public class Squint : EyeOperate
    {
        protected override Func<Vector3, float> GetUpFuncY(ControlParam param)
        {
            if (isRightEye)
            {
                // At x = up_x2 the linear term equals -(up_y1 - up_y2), so the curve meets both
                // corners. The right eye bends by up1_cur and the left by up2_cur.
                return v =>
                    param.up1_cur * (v.x - up_x1) * (v.x - up_x2) + up_y1 + (v.x - up_x1) * (up_y1 - up_y2) / up_width;
            }

            return v =>
                param.up2_cur * (v.x - up_x1) * (v.x - up_x2) + up_y1 + (v.x - up_x1) * (up_y1 - up_y2) / up_width;
        }

        protected override Func<Vector3, float> GetDownFuncY(ControlParam param)
        {
            // The same corner-to-corner quadratic for the lower lid, bent by down_cur.
            return v => param.down_cur * (v.x - down_x1) * (v.x - down_x2) + down_y1 +
                        (v.x - down_x1) * (down_y1 - down_y2) / down_width;
        }

        protected override Func<Vector3, float> GetDownFuncZ(ControlParam param)
        {
            return v => { return v.z - 0.001f; };
        }

        internal Squint(Transform upEye, Transform downEye, Transform left_p, Transform right_p, ControlParam controlParam, bool isRightEye = true, bool isRun = false)
            : base(upEye, downEye, left_p, right_p, controlParam, isRightEye, isRun)
        {
        }
    }
}
