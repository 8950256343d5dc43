/*
 * Drives one ball on the table: it copies physics settings from an edit panel, shrinks and removes
 * itself through the map manager when it overlaps a hole, and writes its position into its map
 * data every frame. Awake caches the collider, the body and the drag values, and subscribes to the
 * physics update message. IsMoveing, when it is polled after a shot, freezes a nearly still ball
 * for one frame and then restores the cached drags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LitJson;
using UnityEngine;



public class Billiard : MonoBehaviour
{
    public OldMapData CurMapData;
    private SphereCollider SphereC;
    private Rigidbody BilliardRig;
    private bool IsPlayer;
    private bool IsDie=false;
    private float Drag;
    private float AngularDrag;
    public bool IsMove;

    void Awake()
    {
        SphereC=GetComponent<SphereCollider>();
        BilliardRig=GetComponent<Rigidbody>();
        // ResetDrag restores these cached drags after IsMoveing has raised them to 1000.
        Drag=BilliardRig.drag;
        AngularDrag=BilliardRig.angularDrag;
        MsgMgr.AddListener(UIEventID.UpdatePhysics, UpdatePhysics);
        // Settings apply at once when the panel already exists; later changes arrive through the
        // message.
        if (PhysicsEditPanel.Instance)
        {
            UpdatePhysics(null);
        }
    }

    void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.UpdatePhysics, UpdatePhysics);
    }

    void UpdatePhysics(EventMessage msg)
    {
        // Reads the settings from the panel's Rigidbody, then binds BilliardRig back to this ball's
        // own body so later drag changes in this class act on it.
        BilliardRig=PhysicsEditPanel.Instance.BallRig;
        // The cached values come from the panel's body, so ResetDrag restores the panel settings.
        Drag=BilliardRig.drag;
        AngularDrag=BilliardRig.angularDrag;
        gameObject.GetComponent<Rigidbody>().mass = BilliardRig.mass;
        gameObject.GetComponent<Rigidbody>().drag = BilliardRig.drag;
        gameObject.GetComponent<Rigidbody>().angularDrag = BilliardRig.angularDrag;
        gameObject.GetComponent<Rigidbody>().interpolation = BilliardRig.interpolation;
        gameObject.GetComponent<SphereCollider>().material = PhysicsEditPanel.Instance.BallMaterial;
        BilliardRig=gameObject.GetComponent<Rigidbody>();
    }

    
    void Update()
    {
        // The overlap radius is the collider radius times the x scale, so radius 0.5 at scale 2
        // gives 1. IsDie stops the animation from starting again while the ball shrinks.
        if (!IsDie && Physics.OverlapSphere(transform.position, SphereC.radius * transform.GetScale().x, LayerMask.GetMask("Hole")).ToList().Count > 0)
        {
            PlayDieAnimation();
        }

        // Map y holds world z, because the table lies on the x-z plane.
        CurMapData.x=transform.position.x;
        CurMapData.y=transform.position.z;
    }

    void PlayDieAnimation()
    {
        IsDie=true;
        
        // The very large drags stop the ball from rolling during its 0.3 second shrink.
        BilliardRig.drag = 1000f;
        BilliardRig.angularDrag = 1000f;
        transform.DOScale(Vector3.zero, 0.3f).onComplete=()=>{
            // Player balls are removed by userId, and other balls by id converted to long.
            if (!IsPlayer)
            {
                BilliardMapManager.Instance.RemoveBilliard(CurMapData.id.ToInt64());
            }
            else
            {
                BilliardMapManager.Instance.RemoveBilliard(CurMapData.userId);
            }
        };
    }

    public void Init(OldMapData info,bool isPlayer=false)
    {
        CurMapData=info;
        // Init relies on Awake having set BilliardRig.
        BilliardRig.velocity=Vector3.zero;
        // The ball keeps its current height, and map x and y become world x and z.
        transform.position= new Vector3((float)info.x, transform.position.y, (float)info.y);
        IsPlayer=isPlayer;
    }

    public void DeleteBilliard()
    {
        Destroy(gameObject);
    }

    public bool IsMoveing()
    {
        IsMove = true;
        // The ball counts as stopped only after the manager reports a shot and its speed is under
        // 0.05.
        if (Vector3.Distance(BilliardRig.velocity,Vector3.zero)<0.05f && BilliardMapManager.Instance.IsShoot)
        {
            IsMove = false;
            BilliardRig.drag = 1000f;
            BilliardRig.angularDrag = 1000f;
            BilliardRig.isKinematic = true;
            // The body stays kinematic for one frame, and then the coroutine restores the cached
            // drags.
            StartCoroutine(ResetDrag());
        }

        return IsMove;
    }

    IEnumerator ResetDrag()
    {
        yield return null;
        BilliardRig.drag = Drag;
        BilliardRig.angularDrag = AngularDrag;
        BilliardRig.isKinematic = false;
    }
}

public class BilliardInfo
{
    public int Score;
    public long ID;
    public Sprite Icon;
    public Vector3 StartPos;
    public BilliardInfo(long id, Vector3 pos, int score, Sprite icon=null)
    {
        ID = id;
        StartPos = pos;
        Score = score;
        Icon = icon;
    }
}
