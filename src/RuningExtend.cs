/*
 * Holds per-character running-mode data and performs hit checks. InitRoleData creates ray origin
 * points under the model from config and sets a speed by role, and InitHugInfo adds named hug
 * points that GetHugPoint finds later. CheckAttackRange picks the nearest Normal player inside the
 * attack cone who is not fully shielded by walls, judged from that player's CheckPointList, and
 * reports the kill. CheckCollision reports coins picked up by Normal players.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

[System.Serializable]
public class RuningExtend : BaseExtend
{
    public List<GameObject> HugObjList = new List<GameObject>();
    public List<Transform> CheckPointList = new List<Transform>();
    public float MonsterMoveSpeed;
    public float PlayerMoveSpeed;
    public float AttackRadius;
    public float AttackAngle;

    /// <summary>
    /// Returns true only when the ray from every check point toward the attacker's lower-lip bone
    /// hits the Wall layer within AttackRadius; one clear ray means not shielded. With an empty
    /// list, count and Count are both 0, so it returns true.
    /// </summary>
    private bool IsHaveWall(BaseControl attackBaseControl, List<Transform> checkPointList)
    {
        var count = 0;
        for (int i = 0; i < checkPointList.Count; i++)
        {
            var pos = checkPointList[i].position;
            var dir = TransformExtension.SeekTrans(attackBaseControl.Model.Find("Bip001").transform, "BBA_Mouth_Lip_down").position - checkPointList[i].position;
            var ray = new Ray(pos, dir.normalized);
            if (Physics.Raycast(ray, AttackRadius, LayerMask.GetMask("Wall")))
            {
                count++;
            }
        }
        if (count != checkPointList.Count)
        {
            return false;
        }
        return true;
    }

    [DoNotGen]
    public void InitHugInfo(BaseControl selfBaseControl, string hugInfo, string name)
    {
        // hugInfo holds nine comma-separated floats: local position, then Euler angles, then
        // scale, e.g. "0,1,0,0,90,0,1,1,1". Fewer than nine fields, or text that is not a number,
        // makes the parse throw.
        var hugPointList = hugInfo.Split(',');
        var checkObj = new GameObject(name);
        // Parenting with worldPositionStays false makes the parsed values local to the Bip001
        // bone.
        checkObj.transform.SetParent(TransformExtension.SeekTrans(selfBaseControl.transform, "Bip001"), false);
        checkObj.transform.LocalPosition(new Vector3(float.Parse(hugPointList[0]), float.Parse(hugPointList[1]), float.Parse(hugPointList[2])));
        checkObj.transform.localEulerAngles = new Vector3(float.Parse(hugPointList[3]), float.Parse(hugPointList[4]), float.Parse(hugPointList[5]));
        checkObj.transform.localScale = new Vector3(float.Parse(hugPointList[6]), float.Parse(hugPointList[7]), float.Parse(hugPointList[8]));
        HugObjList.Add(checkObj);
    }

    [DoNotGen]
    public void InitRoleData(BaseControl selfBaseControl, string resPath, string[] controllerName)
    {
        // Ray points are created only once per character; later calls reuse the existing list.
        if (CheckPointList.Count == 0)
        {
            var rayPosList = Util.StrToVector3List(MonoSingleton<GameCache>.Instance.NewGameConfigDataDic[1].RayPosition);
            for (int i = 0; i < rayPosList.Count; i++)
            {
                var posObj = new GameObject("RayPos" + i);
                posObj.transform.SetParent(selfBaseControl.Model);
                // LocalPosition sets coordinates relative to the model after parenting, so the
                // config values are offsets from the body.
                posObj.transform.LocalPosition(rayPosList[i]);
                CheckPointList.Add(posObj.transform);
            }
        }
        if (selfBaseControl.PlayerData.Role == Player.Types.RoleType.Monster)
        {
            var effect = selfBaseControl.GetComponentInChildren<AvatarRunningEffectControl>();
            if (effect)
            {
                effect.Outline();
            }
            // Monsters get a pooled Fx_Dead effect centred on the model; an event component is
            // added only if the popped object lacks one.
            var checkEffect = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Dead);
            if (!checkEffect.GetComponent<BaseEffectEventControl>())
            {
                checkEffect.gameObject.AddComponent<BaseEffectEventControl>().SetEffectType(PoolObjectType.Fx_Dead, checkEffect);
            }
            checkEffect.transform.SetParent(selfBaseControl.Model, false);
            checkEffect.transform.localPosition = Vector3.zero;
        }
        // MonsterMoveSpeed applies to monsters, and PlayerMoveSpeed applies to every other role.
        selfBaseControl.ChangeMoveSpeed(selfBaseControl.PlayerData.Role == Player.Types.RoleType.Monster ? MonsterMoveSpeed : PlayerMoveSpeed);
    }

    [DoNotGen]
    public void CheckCollision(BaseControl selfBaseControl)
    {
        if (selfBaseControl.PlayerData.Role == Player.Types.RoleType.Normal)
        {
            if (selfBaseControl.CurCollider)
            {
                // The box uses the collider's centre, half its size as extents, and its rotation,
                // and only the prop layer is tested.
                var colArr = Physics.OverlapBox(selfBaseControl.GetBoxColliderCentrePosition(selfBaseControl.CurCollider), selfBaseControl.GetBoxColliderRange(selfBaseControl.CurCollider) / 2, selfBaseControl.CurCollider.transform.rotation, LayerMask.GetMask(selfBaseControl.PropLayer));
                for (int i = 0; i < colArr.Length; i++)
                {
                    // Each hit coin is removed from the manager's gold list, its parent object
                    // goes back to the pool as a ground coin, and the pickup is reported with the
                    // coin id.
                    var gold = colArr[i].GetComponentInParent<RuningGoldInfo>();
                    RuningGameManager.GetInstance().AllGoldList.Remove(gold.gameObject);
                    Singleton<ObjectPool>.Instance.Push(PoolObjectType.Fx_Coin_Ground, colArr[i].transform.parent.gameObject);
                    ModelHandle.GetInstance().AttackOrPickCoin(SignificantInfo.Types.SignificantEventType.AddGold, selfBaseControl.PlayerData.UserId, gold.coinId);
                }
            }
        }
    }

    [DoNotGen]
    public BaseControl CheckAttackRange(BaseControl attackBaseControl)
    {
        Singleton<RecordFrameLog>.Instance.RecordSpecialOrFixedTimeInfo(ChangeType.Attack, attackBaseControl, null);
        BaseControl targetBaseControl = null;
        // dis starts huge, so the first valid target always replaces it, and the nearest one by
        // transform distance is kept.
        float dis = 1e18f;
        // No target is searched while layer 0 plays a HugFail animation, so null is returned.
        if (!attackBaseControl.CurActionControl.GetCurAnimationName(0).Contains("HugFail"))
        {
            for (int i = 0; i < RuningGameManager.GetInstance().BasePlayerList.Count; i++)
            {
                var curBaseControl = RuningGameManager.GetInstance().BasePlayerList[i];
                if (curBaseControl.PlayerData.Role == Player.Types.RoleType.Normal)
                {
                    // An AttackAngle above 180 passes false to the cone test; each candidate's
                    // extension is cast to RuningExtend to read its check points.
                    if (Util.IsCanAttack(attackBaseControl.Model, curBaseControl.Model, AttackRadius, AttackAngle, AttackAngle > 180 ? false : true) && (!IsHaveWall(attackBaseControl, ((RuningExtend)curBaseControl.CurBaseExtend).CheckPointList)))
                    {
                        var checkDis = Vector3.Distance(attackBaseControl.transform.position, curBaseControl.transform.position);
                        if (dis > checkDis)
                        {
                            dis = checkDis;
                            targetBaseControl = curBaseControl;
                        }
                    }
                }
            }
            if (targetBaseControl)
            {
                ModelHandle.GetInstance().AttackOrPickCoin(SignificantInfo.Types.SignificantEventType.Kill, attackBaseControl.PlayerData.UserId, targetBaseControl.PlayerData.UserId);
            }
        }
        return targetBaseControl;
    }

    [DoNotGen]
    public bool IsPlayerInTheWall(BaseControl targetBaseControl, GameObject targetObj)
    {
        // The ray starts 0.2 units above the target's origin, runs along the model's facing for
        // the distance to targetObj, and ignores the player and prop layers, so any other collider
        // counts as a wall.
        if (Physics.Raycast(targetBaseControl.transform.position + new Vector3(0, 0.2f, 0), targetBaseControl.Model.forward, out RaycastHit hit, Vector3.Distance(targetBaseControl.transform.position, targetObj.transform.position), ~(LayerMask.GetMask(targetBaseControl.PlayerLayer) | LayerMask.GetMask(targetBaseControl.PropLayer))))
        {
            return true;
        }
        return false;
    }

    [DoNotGen]
    public GameObject GetHugPoint(string name)
    {
        // Containment matching means that when searching "Hug1", points named "Hug1" and "Hug10"
        // both match, and the earlier one in the list is returned.
        for (int i = 0; i < HugObjList.Count; i++)
        {
            var hugObj = HugObjList[i];
            if (hugObj.name.Contains(name))
            {
                return hugObj;
            }
        }
        return null;
    }

    [DoNotGen]
    public void CreateObject(BaseControl selfBaseControl)
    {

    }
}
