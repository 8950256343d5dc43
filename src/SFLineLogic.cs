/*
 * Draws a predicted snowball arc with a LineRenderer. IsShowLine turns the preview on or off and
 * takes the start transform and launch speed from the local player. While the preview is shown,
 * Update rebuilds the arc every frame by stepping a projectile path from that point until it meets
 * geometry, and it keeps the line object's active state in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class SFLineLogic : MonoBehaviour
{

    private float StartSpeed = 15f;
    private float IntervalTime = 0.05f;
    private int MaxPathPoint = 2000;
    private LineRenderer Line;
    private bool IsShow;
    private Transform StartTra;

    private void Awake()
    {
        GameObject _Obj = new GameObject("Line");
        _Obj.transform.SetParent(transform);
        _Obj.transform.LocalPosition(Vector3.zero);
        _Obj.transform.LocalScale(Vector3.one);
        _Obj.transform.LocalRotation(Quaternion.Euler(Vector3.zero));

        Line = _Obj.AddComponent<LineRenderer>();
        Line.endWidth = Line.startWidth = 2.0f;
        Line.material = ResLoader.Load<Material>(SFManager.FxPath + "fx_mat_pattern_d_01", false);
        Line.alignment = LineAlignment.TransformZ;
        Line.textureMode = LineTextureMode.Stretch;
        Line.useWorldSpace = true;
        Line.Hide();
    }

    private void Update()
    {
        if (IsShow)
        {
            List<Vector3> _PosList = GetLinePos();
            Line.positionCount = _PosList.Count;
            Line.SetPositions(_PosList.ToArray());
        }

        if (Line && Line.gameObject.activeSelf != IsShow)
        {
            Line.gameObject.SetActive(IsShow);
        }
    }

    private List<Vector3> GetLinePos()
    {
        //水平射击方向
        Vector3 _Dir = StartTra.forward;
        // Zeroing y keeps only the horizontal heading, and pitch is applied separately below.
        _Dir.y = 0;
        Vector3 _DirDir = _Dir.normalized;

        float _ShootAngle = 360;

        // Unity's x euler grows when pitching down, so 360 minus it gives the upward launch angle:
        // an x of 350 gives 10 degrees, and an x of 20 gives 340, whose negative sine aims the
        // shot downward.
        float _OffsetAngle = _ShootAngle - StartTra.rotation.eulerAngles.x;
        //向量在X轴上速度大小
        float _XSpeed = Mathf.Cos(_OffsetAngle / 180 * Mathf.PI) * StartSpeed;
        //向量在Y轴上速度大小
        float _YSpeed = Mathf.Sin(_OffsetAngle / 180 * Mathf.PI) * StartSpeed;

        List<Vector3> _PathPointInfos = new List<Vector3>();
        
        for (int i = 0; i < MaxPathPoint; i++)
        {
            float _X = _XSpeed * IntervalTime * i;
            // Averaging the start and current vertical speeds gives v·t + g·t²/2; with t = 0.05·i,
            // up to 2000 points covers 100 seconds.
            float _Y = (_YSpeed + (_YSpeed + Physics.gravity.y *IntervalTime * i)) / 2 * IntervalTime * i;

            _PathPointInfos.Add(StartTra.position + (_DirDir * _X) + (_Y * Vector3.up) );
            //检查是否存在遮挡
            if (i > 0)
            {
                Vector3 _Ray = _PathPointInfos[_PathPointInfos.Count - 1] -
                               _PathPointInfos[_PathPointInfos.Count - 2];
                // Each segment is raycast, and on a hit the last point moves to the hit position
                // and the arc ends there.
                bool IsCollider = Physics.Raycast(_PathPointInfos[_PathPointInfos.Count - 2],
                                       _Ray, out RaycastHit _HitInfo, _Ray.magnitude);
				if (IsCollider)
				{
                    _PathPointInfos[_PathPointInfos.Count - 1] =
                        _HitInfo.point;
                    break;
				}
            }
        }

        return _PathPointInfos;
    }

    /// <summary> 控制是否显示线条 </summary>
    public void IsShowLine(bool isShow)
    {
        IsShow = isShow;
        // Update reads StartTra through GetLinePos whenever IsShow is set.
        StartTra = SFManager.Instance.Self.GetShootPoint();
        StartSpeed = SFManager.Instance.Self.SnowMoveSpeed;
    }
}
