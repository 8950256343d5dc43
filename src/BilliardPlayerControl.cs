/*
 * Turns a mouse drag into aim and a shot for the local player. A press records an anchor. While
 * the button is held, the drag offset sets CurDir opposite the drag and ForcePercent from the drag
 * length, and the direction is synced to the server about every 0.1 s. A release with nonzero
 * force sends DISS_BALL, calls Shoot and blocks shooting until a RoundStart event names this user.
 * The countdown-over event cancels aiming.
 */
using System;
using DG.Tweening;
using LitJson;
using UnityEngine;

public class BilliardPlayerControl : BilliardPlayerBaseControl
{
    private bool IsRecordPos;
    private Vector3 OlidOnClickPos;
    private float MoveSmooth = 5;
    private float ForcePercent;
    private bool IsCanShoot;
    private float SendPosTime;

    protected override void ChildAwake()
    {
        // These listeners are removed again in OnDestroy.
        base.ChildAwake();
        MsgMgr.AddListener(UIEventID.PlayingCountDownOver,PlayingCountDownOvet);
        MsgMgr.AddListener(UIEventID.RoundStart,RoundStart);
    }

    protected override void ChildStart()
    {
        base.ChildStart();
        transform.name = "Self";
        // Only the user whose turn it is may shoot at start; everyone else waits for RoundStart.
        if (BilliardMapManager.Instance.CurShootUserId == Singleton<BaseModel>.Instance.userId)
        {
            SendPosTime = 0;
            IsCanShoot = true;
            if (BilliardMapManager.Instance.Gunsight)
            {
                BilliardMapManager.Instance.Gunsight.GetComponent<BilliardLengthenControl>()
                    .CurShootTran = transform;
            }
        }
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.PlayingCountDownOver,PlayingCountDownOvet);
        MsgMgr.RemoveListener(UIEventID.RoundStart,RoundStart);
    }

    private void Update()
    {
        if (!Util.IsOnClickUI() && IsCanShoot)
        {
            if (Input.GetMouseButton(0))
            {
                if (!IsRecordPos)
                {
                    OlidOnClickPos = Input.mousePosition;
                    IsRecordPos = true;
                }
                else
                {
                    Vector3 delta = Input.mousePosition - OlidOnClickPos;
                    // With Screen.width 1000 and MoveSmooth 5, a 200 px drag is full scale:
                    // dragging 100 px right gives delta.x 0.5 and CurDir.x -0.5, so the aim points
                    // opposite the drag.
                    delta.x = Mathf.Clamp(delta.x/(Screen.width/ MoveSmooth),-1,1);
                    delta.y = Mathf.Clamp(delta.y/(Screen.width/ MoveSmooth),-1,1);
                    // This uses the whole drag length, so a 300 px drag at width 1000 clamps to 1.
                    // CurDir is not normalised, so the force applied in Shoot depends on both this
                    // and the direction's length.
                    ForcePercent = Mathf.Clamp(Vector3.Distance(OlidOnClickPos, Input.mousePosition) / (Screen.width / MoveSmooth), 0, 1);
                    CurDir = new Vector3((float)Math.Round(-delta.x, 7), 0, (float)Math.Round(-delta.y, 7));
                    
                    // Frame time accumulates so SYNC_ROTATION goes out at most about every 0.1 s;
                    // screen y is sent as world z.
                    SendPosTime += Time.deltaTime;
                    if (SendPosTime >= 0.1f)
                    {
                        SendPosTime = 0;
                        SyncRotationReq req = new SyncRotationReq();
                        req.x = Math.Round(CurDir.x, 7);
                        req.y = Math.Round(CurDir.z, 7);
                        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SYNC_ROTATION", JsonMapper.ToJson(req)));    
                    }
                    
                    SetGunsightDir();    
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                IsRecordPos = false;
                // A click without a drag leaves ForcePercent at 0, so nothing is fired.
                if (ForcePercent > 0)
                {
                    SendPosTime = 0;
                    ForcePercent = (float)Math.Round(ForcePercent, 7);
                    CurForce = Force * ForcePercent;
                    // The anchor is cleared on every release, so the next press records a new one.
                    IsRecordPos = false;

                    // The shot is sent before Shoot applies the force locally; vectorY carries
                    // CurDir.z.
                    DissBallReq req = new DissBallReq();
                    req.round = Singleton<BilliardModel>.Instance.GetRound();
                    req.vectorX = Math.Round(CurDir.x, 7);
                    req.vectorY = Math.Round(CurDir.z, 7);
                    req.power = Math.Round(ForcePercent, 7);
                    MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("DISS_BALL", JsonMapper.ToJson(req)));    
                    
                    
                    Shoot();
                    ForcePercent = 0;
                    // Shooting stays disabled until a RoundStart event names this user.
                    IsCanShoot = false;
                }
            }
        }
    }

    private void RoundStart(EventMessage msg)
    {
        // Params[0] holds the next shooter's user id, unboxed as long.
        if ((long)msg.Params[0] == Singleton<BaseModel>.Instance.userId)
        {
            SendPosTime = 0;
            IsCanShoot = true;
            BilliardMapManager.Instance.Gunsight.GetComponent<BilliardLengthenControl>()
                .CurShootTran = transform;
        }
        else
        {
            IsCanShoot = false;   
        }
    }
    
    private void PlayingCountDownOvet(EventMessage msg)
    {
        // Time ran out: stop aiming and drop any drag in progress, so the next turn records a
        // fresh anchor.
        IsCanShoot = false;
        IsRecordPos = false;
        ForcePercent = 0;
    }
}
