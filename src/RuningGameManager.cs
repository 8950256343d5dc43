/*
 * Runs the running game as a lazily created singleton that manages effect pools, players, ground
 * coins and the monster change. GetInstance builds the manager and calls InitGame, which registers
 * the effect templates, hangs a hidden danger-warning effect on the camera and subscribes
 * SetMonster to player-model updates. CreatePlayer clones a self or remote model and adds it to
 * BasePlayerList. CreateGold takes coins from the pool and records them in AllGoldList. When a
 * role-change broadcast arrives, SetMonster hides coins for a local monster, re-initializes the
 * changed player, snaps the attacker to a hug point and plays effects. Reset returns pooled
 * effects and clears the coin list before the base reset.
 */
using System;
using System.Collections.Generic;
using Avatar;
using Game2.Utils;
using UnityEngine;
// ReSharper disable All
/// <summary>
/// 跑酷管理器
/// </summary>
public class RuningGameManager : BaseGameManager
{
    /// <summary>
    /// 危险预警UI
    /// </summary>
    private GameObject RiskObj = null;
    #region Init & Reset

    /// <summary>
    /// 初始化的时候创建UI的入口方法
    /// </summary>
    [XLua.Hotfix]
    protected override void InitGame()
    {
        // The base setup runs first; the effect templates, the camera effect and the subscription
        // are added after it.
        base.InitGame();
        InitOtherTemplate();//初始化玩法个性化的特殊模块
        CreateCameraEffect();
        // SetMonster gets each model broadcast with its protocol id as the type argument and
        // reacts only to the role-change id.
        ModelHandle.GetInstance().GetDataObservable().AddObserver(this, new Subscriber<UIPlayerModel>(SetMonster));
    }
    
    /// <summary>
    /// Asset names are appended straight to this prefix, so it has to end with a slash.
    /// </summary>
    private string FxPath = "FX/Game/Running/AB/";
    /// <summary>
    /// Appended after "Animator/Game/" both in CreatePlayer and in SetMonster, so new and changed
    /// players load controllers from the same folder.
    /// </summary>
    public string ProjectPath = "PublicNewGame/AB/";
    public string[] PlayerAnimatorName = new string[] { "Woman_Runing_Control", "Man_Runing_Control" };

    /// <summary>
    /// 初始化个性化模块
    /// </summary>
    [XLua.Hotfix]
    private void InitOtherTemplate()
    {
        // Templates are built only while the list is empty, so calling InitGame again on the same
        // instance adds no duplicate entries.
        if (UseingEffectList.Count == 0)
        {
            // Each entry pairs a pool type with its loaded prefab and a count: 3 for ground coins,
            // 2 for each of the other four effects.
            UseingEffectList.Add(new EffectInfoTemplate(
                PoolObjectType.Fx_Coin_Ground,
                ResLoader.Load<GameObject>(FxPath+"fx_game_XXG_Coin_ground"), 3));
            UseingEffectList.Add(new EffectInfoTemplate(
                PoolObjectType.Fx_Coin_Jump,
                ResLoader.Load<GameObject>(FxPath+"fx_game_XXG_Coin_Jump"), 2));
            UseingEffectList.Add(new EffectInfoTemplate(
                PoolObjectType.Fx_Dead,
                ResLoader.Load<GameObject>(FxPath+"fx_game_XXG_bianshen_buff"), 2));
            UseingEffectList.Add(new EffectInfoTemplate(
                PoolObjectType.Fx_Attack,
                ResLoader.Load<GameObject>(FxPath+"fx_game_XXG_tonghua_1"), 2));
            UseingEffectList.Add(new EffectInfoTemplate(
                PoolObjectType.Fx_AttackTips,
                ResLoader.Load<GameObject>(FxPath+"fx_game_XXG_tonghua_zi"), 2));
            if (!BaseTemplateManager.IsDelete)
            {
                BaseTemplateManager.GetInstance().InitOtherTemplet(UseingEffectList);
            }
             
        }
    }
    /// <summary>
    /// 在相机上创建危险预警特效
    /// </summary>
    [XLua.Hotfix]
    void CreateCameraEffect()
    {
        Camera cameraControl = GetCamera();
        // The effect is created only when a camera exists and none was made before. With no
        // camera, RiskObj stays null, and a later GetRiskObj call tries again.
        if (cameraControl&&!RiskObj)
        {
            RiskObj = ResLoader.LoadAndCreat(FxPath+"fx_game_XXG_DangerWarn");
            RiskObj.transform.SetParent(cameraControl.transform);
            // Puts the effect 0.4 units ahead on the camera's local z axis, turns it 90 degrees
            // about x and scales it to 0.1. It stays hidden until something shows it.
            RiskObj.transform.localPosition = new Vector3(0, 0f, 0.4f);
            RiskObj.transform.localRotation = Quaternion.Euler(new Vector3(90,0,0));
            RiskObj.transform.LocalScale(Vector3.one*0.1f);
            RiskObj.Hide();
        }
    }

    /// <summary>
    /// 重置所有数据 //GameStatus 初始化的时候调用
    /// </summary>
    [XLua.Hotfix]
    public override void Reset()
    {
        // Pools and the coin list are cleared before base.Reset runs.
        RemoveAllEffect();
        base.Reset();
    }
    

    /// <summary>
    /// 销毁
    /// </summary>
    [XLua.Hotfix]
    public override void DestroyGameManager()
    {
        base.DestroyGameManager();
        // Clearing the static field makes the next GetInstance build a new manager and run
        // InitGame again.
        Instance = null;
    }
    /// <summary>
    /// 自己身上加上插值的组件
    /// </summary>
    [XLua.Hotfix]
    public void AddInterpolatedTransformToSelf()
    {
        //处理自己的插值问题
        BaseControl baseOtherPlayerControl = RemoveInterpolatedTransformFromSelf();
        // Both interpolation components are removed first, so repeated calls leave exactly one
        // InterpolatedTransform. Only InterpolatedTransform is added back, not the updater.
        if (baseOtherPlayerControl)
        {
            baseOtherPlayerControl.gameObject.AddComponent<InterpolatedTransform>();
        }
    }
    /// <summary>
    /// 移除自己身上的插值组件
    /// </summary>
    [XLua.Hotfix]
    public BaseControl RemoveInterpolatedTransformFromSelf()
    {
        // The local player is found by the logged-in user id, cast to int.
        BaseControl baseOtherPlayerControl = GetPlayerToUserId((int) Singleton<BaseModel>.Instance.userId);
        if (!baseOtherPlayerControl)
        {
            return null;
        }
        var data = baseOtherPlayerControl.gameObject.GetComponent<InterpolatedTransform>();
        if (data)
        {
            GameObject.Destroy(data);
        }
        var update = baseOtherPlayerControl.gameObject.GetComponent<InterpolatedTransformUpdater>();
        if (update)
        {
            GameObject.Destroy(update);
        }
        return baseOtherPlayerControl;
    }
    /// <summary>
    /// 恢复上线玩家的特效
    /// </summary>
    [XLua.Hotfix]
    public void RestorePlayerEffect()
    {
        // With no player list there is nothing to restore.
        if (BasePlayerList==null)
        {
            return;
        }
        foreach (BaseControl player in BasePlayerList)
        {
            AvatarRunningEffectControl data = player.GetComponentInChildren<AvatarRunningEffectControl>();
            if (data)
            {
                data.RestoreFromLine();
            }
        }
    }
    #endregion

    #region //角色创建，移除方法
    /// <summary>
    /// 创建玩家角色 //核心方法
    /// 创建本人或其他玩家
    /// </summary>
    [XLua.Hotfix]
    public override void CreatePlayer(UIPlayerModel playerData,bool isFrameMode = true)
    {
        // No player is created or re-initialized once the template manager is flagged as deleted.
        if (BaseTemplateManager.IsDelete)
        {
            return;
        }
        // An existing control for this user id is reused. Only a new one is cloned and added to
        // BasePlayerList, so a repeated create for the same user re-initializes it instead of
        // duplicating it.
        var model = GetPlayerToUserId(playerData.UserId);
        bool bIsSelf = playerData.UserId == Singleton<BaseModel>.Instance.userId;
        if (model == null)
        {
            if (bIsSelf)
            {
               // The male gender value picks the male avatar and any other value picks female.
               // Self gets RuningPlayerControl under the name "Self"; others get
               // RuningOtherPlayerControl named "Other" plus the index, for example IndexId 3
               // gives "Other3".
               model= BaseTemplateManager.GetInstance().ClonePlayerModel(playerData.Gender==(int)CommonMsg.PlayerGender.GenderMale?AvatarGender.Male:
                    AvatarGender.Female,"Self").AddComponent<RuningPlayerControl>();
            }
            else
            {
                model= BaseTemplateManager.GetInstance().ClonePlayerModel(playerData.Gender== (int)CommonMsg.PlayerGender.GenderMale ? AvatarGender.Male:
                    AvatarGender.Female,"Other"+playerData.IndexId).AddComponent<RuningOtherPlayerControl>();
            }
            BasePlayerList.Add(model);
        }
        // Runs for new and reused controls alike, with the same name the model was cloned under.
        model.InitRole<RuningAnimationFrameEventControl,RuningActionControl>(
            "Animator/Game/"+ProjectPath, PlayerAnimatorName,
            bIsSelf ? "Self" : "Other"+playerData.IndexId,playerData,isFrameMode);
    }
    #endregion

    #region 金币 特效
    /// <summary>
    /// 删除所有特效
    /// </summary>
    [XLua.Hotfix]
    public void RemoveAllEffect()
    {
        if (!BaseTemplateManager.IsDelete)
        {
            // Each registered effect type has its pool reset by type.
            for (int i = 0; i < UseingEffectList.Count; i++)
            {
                BaseTemplateManager.GetInstance().ResetEffectPool(UseingEffectList[i].Type);
            }
        }
        // Only the tracking list is emptied here, so HideAllGold will not touch coins from before
        // the reset.
        AllGoldList.Clear();
        // GetRiskObj may create the warning effect first if it does not exist yet.
        GetRiskObj().Hide();
    }

    public List<GameObject> AllGoldList=new List<GameObject>();
    /// <summary>
    /// 隐藏地面金币
    /// </summary>
    [XLua.Hotfix]
    public void HideAllGold()
    {
        // Coins are hidden by turning off renderers and particle emission. They stay in
        // AllGoldList and are not returned to the pool.
        for (int i = 0; i < AllGoldList.Count; i++)
        {
            MeshRenderer[] childMeshRender = AllGoldList[i].GetComponentsInChildren<MeshRenderer>();
            ParticleSystem[] childParticle = AllGoldList[i].GetComponentsInChildren<ParticleSystem>();
            for (int j = 0; j < childMeshRender.Length; j++)
            {
                childMeshRender[j].enabled = false;
            }
            for (int j = 0; j < childParticle.Length; j++)
            {
                var e = childParticle[j].emission;
                e.enabled = false;
            }
        }
    }
    /// <summary>
    /// 创建地面金币
    /// </summary>
    [XLua.Hotfix]
    public void CreateGold(GolodInifo goldData)
    {
        // A pooled coin can come back hidden from an earlier HideAllGold, so its visibility is set
        // again on every pop.
        GameObject gold = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Coin_Ground);
        MeshRenderer[] childMeshRender = gold.GetComponentsInChildren<MeshRenderer>();
        ParticleSystem[] childParticle = gold.GetComponentsInChildren<ParticleSystem>();
        // Visible unless the local player is a Monster, which matches the hiding that SetMonster
        // does when the local player changes.
        bool roleType =  ModelHandle.GetInstance().GetMySelfUIData().Role == Player.Types.RoleType.Monster ? false : true;
        for (int i = 0; i < childMeshRender.Length; i++)
        {
            childMeshRender[i].enabled = roleType;
        }
        for (int i = 0; i < childParticle.Length; i++)
        {
            var e = childParticle[i].emission;
            e.enabled = roleType;
        }

        // The info component is added only on the first use of a pooled object and reused after
        // that.
        var goldInfo = gold.GetComponent<RuningGoldInfo>();
        if (!goldInfo)
        {
            goldInfo= gold.AddComponent<RuningGoldInfo>();
        }
        goldInfo.SetPosAndRot(goldData);
        AllGoldList.Add(gold);
    }
    /// <summary>
    /// 变成怪物
    /// </summary>
    [XLua.Hotfix]
    public void SetMonster(int type, UIPlayerModel playerData)
    {
        // Every protocol id other than the role-change broadcast is ignored.
        if (type == (int) CommonMsg.ProtocolID.IdBoardcastChangeRole)
        {
            for (int i = 0; i < BasePlayerList.Count; i++)
            {
                BaseControl playerControl = BasePlayerList[i];
                // This test depends only on playerData, not on the loop variable.
                if (playerData.UserId==Singleton<BaseModel>.Instance.userId)//自己变成了鬼，把场景中的所有金币置灰
                {
                    HideAllGold();
                }
                if (playerControl.PlayerData.UserId == playerData.UserId)//变成鬼的是玩的自己
                {
                    // Re-initializes the changed player with the same animator folder and
                    // controller names as CreatePlayer.
                    playerControl.InitRoleData<RuningAnimationFrameEventControl, RuningActionControl>
                        ("Animator/Game/"+ProjectPath, PlayerAnimatorName);//来变换成鬼的优化代码

                    // If the attacker's control is not found, no hug placement or hug effects are
                    // played.
                    BaseControl attackBaseControl = GetPlayerToUserId(playerData.AttackerUserId);
                    if (attackBaseControl)
                    {
                        SetMonsterInfo(attackBaseControl, playerControl);
                    }
                }
                // Matches the attacker's own control, so the coin-jump effect appears at the
                // attacker's model position.
                if (playerControl.PlayerData.UserId == playerData.AttackerUserId)//自己是攻击者，那需要播放钱掉落的特效
                {
                    //淡出特效//撒钱的特效
                    GameObject CoinJumpEffect = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Coin_Jump);
                    // The effect event control is added once per pooled object.
                    if (!CoinJumpEffect.GetComponent<BaseEffectEventControl>())
                    {
                        CoinJumpEffect.AddComponent<BaseEffectEventControl>().
                            SetEffectType(PoolObjectType.Fx_Coin_Jump, CoinJumpEffect);
                    }
                    CoinJumpEffect.transform.Position(playerControl.Model.position);
                }
            }
        }
    }
    /// <summary>
    /// 设置拥抱特效和动画的相关信息 
    /// 攻击者
    /// </summary>
    [XLua.Hotfix]
    private void SetMonsterInfo(BaseControl attackBaseControl,BaseControl targetBaseControl)
    {
        //播放对应动画
        targetBaseControl.PlayAction(attackBaseControl.PlayerData.Gender==(int)CommonMsg.PlayerGender.GenderFemale?
             ActionInfo.Types.ActionType.HugWomanBear:ActionInfo.Types.ActionType.HugManBear);

        // The target plays the bear hug that matches the attacker's gender. The hug point is
        // picked by both genders: a female attacker with a male target uses "WomanHugMan", and a
        // male attacker with a male target uses "ManHugMan".
        GameObject  targetPoint = null;
        if (attackBaseControl.PlayerData.Gender == (int)CommonMsg.PlayerGender.GenderFemale)
        {
            targetPoint = targetBaseControl.PlayerData.Gender == (int) CommonMsg.PlayerGender.GenderFemale ?
                ((RuningExtend)targetBaseControl.CurBaseExtend).GetHugPoint("WomanHugWoman") 
                : ((RuningExtend)targetBaseControl.CurBaseExtend).GetHugPoint("WomanHugMan");
        }
        else
        {
            targetPoint = targetBaseControl.PlayerData.Gender ==  (int)CommonMsg.PlayerGender.GenderFemale ?
                ((RuningExtend)targetBaseControl.CurBaseExtend).GetHugPoint("ManHugWoman")
                : ((RuningExtend)targetBaseControl.CurBaseExtend).GetHugPoint("ManHugMan");
        }
        
        // The attacker's CharacterController is turned off before its transform is written
        // directly.
        attackBaseControl.CurCC.enabled = false;
        // If IsPlayerInTheWall reports true for the hug point, the attacker is placed at the
        // target's own position instead.
        attackBaseControl.transform.Position(((RuningExtend)targetBaseControl.CurBaseExtend)
            .IsPlayerInTheWall(targetBaseControl,targetPoint)? targetBaseControl.transform.position 
            :targetPoint.transform.position);
         
        // The attacker's model takes the hug point's rotation, so it faces as the hug pose needs.
        attackBaseControl.Model.eulerAngles = targetPoint.transform.eulerAngles;
        //文字提示特效
        GameObject AttackTipsObj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_AttackTips);
        // The text tip appears at the target's TipsPointInfo point; the smoke appears at the
        // attacker's EffectPointInfo point.
        AttackTipsObj.transform.Position(
            ((RuningExtend)targetBaseControl.CurBaseExtend).GetHugPoint("TipsPointInfo").transform.position);
        // The event control is looked up and added on the named child, so later pops reuse the
        // one already there.
        if (!AttackTipsObj.transform.SeekTrans("fx_mat_other_d_07").GetComponent<BaseEffectEventControl>())
        {
            AttackTipsObj.transform.SeekTrans("fx_mat_other_d_07").gameObject.AddComponent<BaseEffectEventControl>().
                SetEffectType(PoolObjectType.Fx_AttackTips, AttackTipsObj);
        }
        //烟雾特效
        GameObject AttackEffectObj = Singleton<ObjectPool>.Instance.Pop(PoolObjectType.Fx_Attack);
        AttackEffectObj.transform.Position(
            ((RuningExtend)attackBaseControl.CurBaseExtend).GetHugPoint("EffectPointInfo").transform.position);
        // Same once-per-pooled-object pattern as the tip effect, on the smoke child.
        if (!AttackEffectObj.transform.SeekTrans("fx_mat_smoke_d_38").GetComponent<BaseEffectEventControl>())
        {
            AttackEffectObj.transform.SeekTrans("fx_mat_smoke_d_38").gameObject.AddComponent<BaseEffectEventControl>().SetEffectType(PoolObjectType.Fx_Attack,
                AttackEffectObj);
        }

        // Logs a BeAttacked change for the target, with the attacker's user id.
        Singleton<RecordFrameLog>.Instance.RecordSpecialOrFixedTimeInfo(
            ChangeType.BeAttacked, targetBaseControl, null, attackBaseControl.PlayerData.UserId);
    }
    #endregion

    #region 相关数据 工具函数
    /// <summary>
    /// 获取危险提示UI
    /// </summary>
    [XLua.Hotfix]
    public GameObject GetRiskObj()
    {
        // Each call retries creation, so this returns null only while no camera exists.
        CreateCameraEffect();
        return RiskObj;
    }
    #endregion

    #region //单例
    private static RuningGameManager Instance;
    /// <summary>
    /// 单例实体的静态属性
    /// 确保始终只有一个实例单例类及其公有静态实体成员
    /// </summary>
    [XLua.Hotfix]
    public static RuningGameManager GetInstance()
    {
        if (Instance == null)//当然需要确认一个实例已经建立了
        {
            Instance = new RuningGameManager();//初始化并存储单例类的唯一实例（一个静态实例）（公有的静态成员可以被访问,不需要创建一个类对象并用它来访问静态成员,它可以直接通过类名访问。）
            // InitGame runs after the field is assigned, so a GetInstance call made from inside
            // InitGame returns this same object instead of creating another one.
            Instance.InitGame();
        }
        return Instance;//返回这个唯一实例
    }
    #endregion
}
