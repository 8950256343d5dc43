/*
 * Detects snowball hits by overlap-testing a sphere every physics step; on the first valid
 * collider it reports the hit, spawns a pooled impact effect and returns the snowball to the pool.
 * InitShootInfo sets the shooter data and re-enables checking for each throw.
 */
using UnityEngine;

public class SFCheckCollider : MonoBehaviour
{

    /// <summary> 碰撞范围 </summary>
    private float Radius;
    /// <summary> 发射者ID </summary>
    public long UserId;
    /// <summary> 发射者名 </summary>
    public string PlayerName;
    /// <summary> 队伍 </summary>
    public TeamType PlayerTeam;
    /// <summary> 雪球ID </summary>
    public string SnowballId;

    /// <summary> 碰撞体 </summary>
    private SphereCollider CurCollider;


    private void Awake()
    {
        ColliderAndRadius();
    }

    /// <summary> 获取碰撞体及碰撞范围 </summary>
    private void ColliderAndRadius()
    {
        CurCollider = GetComponent<SphereCollider>();
        // World radius is the x world scale times the collider radius: a scale of 2 and a radius
        // of 0.5 give 1.0.
        Radius = CurCollider.transform.GetWorldScale().x * CurCollider.radius;
    }

    private void FixedUpdate()
    {
        if (!CurCollider) { return; }
        // The 0.01 margin counts colliders that are just touching the sphere's surface.
        Collider[] _Results = Physics.OverlapSphere(transform.position,
                                Radius + 0.01f);

        for (int i = 0; i < _Results.Length; i++)
        {
            // Skips colliders whose names contain the shooter's name or this snowball's own name,
            // so neither of them triggers a hit.
            if (!_Results[i].name.Contains(PlayerName) &&
                !_Results[i].name.Contains(CurCollider.gameObject.name))
            {
                SFBaseControl BaseControlInfo =
                    _Results[i].gameObject.GetComponent<SFBaseControl>();
                if (BaseControlInfo)
                {
                   BaseControlInfo.SendAttackResult(this);
                }

                // Targets with SFBaseControl get the ice hit effect, and anything else gets the
                // other one.
                GameObject BombObj =
                    Singleton<ObjectPool>.Instance.Pop(
                        BaseControlInfo ? PoolObjectType.Fx_HitBingZhang : PoolObjectType.Fx_Fen);

                BombObj.transform.Position(transform.position);
                Transform _Trans =
                    BombObj.transform.SeekTrans(BaseControlInfo ? "fx_mat_ice_d_02_3" : "fx_mat_smoke_d_24_01");
                // Pooled effects are reused, so the event component is added only the first time
                // an instance is used.
                if (!_Trans.GetComponent<BaseEffectEventControl>())
                {
                    _Trans.gameObject.AddComponent<BaseEffectEventControl>().
                        SetEffectType(BaseControlInfo ? PoolObjectType.Fx_HitBingZhang :
                        PoolObjectType.Fx_Fen, BombObj);
                }
                Rigidbody _Rigidbody = GetComponent<Rigidbody>();
                if (_Rigidbody)
                {
                    Destroy(_Rigidbody);
                }
                Singleton<ObjectPool>.Instance.Push(PoolObjectType.Fx_SnowBall, gameObject);
                // Disabling stops checks until InitShootInfo runs again, and the return means only
                // the first qualifying collider is handled.
                enabled = false;
                return;
            }
        }
    }

    /// <summary> 初始化雪球射击相关信息 </summary>
    public void InitShootInfo(string snowballId,string name, TeamType team, long userId)
    {
        PlayerName = name;
        PlayerTeam = team;
        UserId = userId;
        SnowballId = snowballId;
        ColliderAndRadius();
        enabled = true;
    }

}
