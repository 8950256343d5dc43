/*
 * Moves another player's avatar toward positions and rotations handed in from outside. Each Other*
 * method stores a ground-snapped target in EndPos and tweens the body and model rotations. Update
 * then steps the transform toward that target every frame and turns the model to face its travel.
 * IsCheckStopMove is set by stop, shoot and shapeshift calls and cleared by move calls, and it
 * decides whether arriving ends the move and snaps to the stored rotations.
 */
using DG.Tweening;
using UnityEngine;
using XLua;

public class NGOtherPlayerControl : NGBaseControl
{

    float Offset;

    private Vector3 OldPos;
    private Vector3 EndTranRot;
    private Vector3 EndModelRot;
    protected override void Update()
    {
        base.Update();
        if (IsPauseChangeY)
        {
            return;
        }

        // The position is captured before moving, so the model can face along this frame's
        // displacement.
        OldPos = transform.position;

        if (!IsLockEvent)
        {
            // The target height is recomputed each frame, so arrival is judged against the current
            // ground under the target.
            EndPos.y = GetPosationHeight(EndPos);
            if (Vector3.Distance(transform.position, EndPos) <= 0.01f)
            {
                if (IsCheckStopMove)
                {
                    JoystickMoveEnd();
                    transform.eulerAngles = EndTranRot;
                    Model.eulerAngles = EndModelRot;
                }
            }
            else
            {
                JoystickMoveStart();
                
                Vector3 pos = Vector3.MoveTowards(transform.position, EndPos, Time.deltaTime * PlayerMoveSpeed);
                pos.y = GetPosationHeight(pos);
                transform.Position(pos);

                // Height is dropped so the model only turns around the vertical axis.
                var tmp = Model.position - OldPos;
                tmp.y = 0;
                tmp = tmp.normalized;
                Model.LookAt(Model.position + tmp);
            }
        }

        // This runs even while events are locked, so the avatar still follows the ground.
        SetOtherPlayerHeight();
    }

    private void SetOtherPlayerHeight()
    {
        Vector3 tmp = transform.position;
        tmp.y = GetPosationHeight(tmp);
        transform.position = tmp;
    }

    private float GetPosationHeight(Vector3 targetPos)
    {
        RaycastHit hit;
        // A short ray from one unit above finds the ground at the point. If that misses, a ray
        // from 1000 units up catches targets that lie below the ground. If both miss, the result
        // is 0 without Offset.
        if (Physics.Raycast(targetPos + Vector3.up, Vector3.down, out hit, 20, LayerMask.GetMask(GroundLayer)))
        {
            return Offset + hit.point.y;
        }

        if (Physics.Raycast(targetPos + new Vector3(0, 1000, 0), Vector3.down, out hit, 10000,
            LayerMask.GetMask(GroundLayer)))
        {
            return Offset + hit.point.y;
        }

        return 0;
        
    }


    /// <summary>
    /// 设置人物朝向位置
    /// </summary>
    public void SetPlayerPosAndRotate(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
        // The incoming y is discarded and replaced by the ground height.
        EndPos = new Vector3(pos.x, GetPosationHeight(pos), pos.z);
        transform.DORotate(parentRot, 0.1f);
        if (Model)
        {
            Model.DORotate(modelRot, 0.1f);
        }

        // These rotations are kept so Update can snap to them once a stop is reached.
        EndTranRot = parentRot;
        EndModelRot = modelRot;
    }

    public void OtherPlayerStartMove(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        JoystickMoveStart();
    }

    public void OtherPlayerMove(Vector3 pos, Vector3 parentRot, Vector3 modelRot, Vector3 moveDic)
    {
       
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        
        IsMove = true;
        IsCheckStopMove = false;
    }

   

    public void OtherPlayerStop(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        IsCheckStopMove = true;
    }

    public void OtherPlayerShoot(Vector3 pos, Vector3 parentRot, Vector3 modelRot)
    {
        SetPlayerPosAndRotate(pos, parentRot, modelRot);
        Attack();
        IsCheckStopMove = true;
    }

    public override void StartShapeshifting(RoleType type)
    {
        base.StartShapeshifting(type);
        IsCheckStopMove = true;
    }
}
