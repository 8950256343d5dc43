/*
 * Builds and owns the hidden template objects that game scenes copy players and effects from.
 * GetInstance creates the single instance on first use. Its Init makes a TemplateManager root with
 * player and prop roots beneath it, then loads the player control prefab and one low-detail female
 * and one male avatar, all hidden. ClonePlayerModel turns these templates into new visible
 * players, while InitOtherTemplet and ResetEffectPool fill and recycle the shared ObjectPool under
 * the prop root. DestroyTemplateManager tears everything down and sets IsDelete, after which
 * GetInstance returns null.
 */
using System.Collections.Generic;
using Avatar;
using UnityEngine;

public class BaseTemplateManager
{
    /// <summary>
    /// Set by DestroyTemplateManager; while it is true, GetInstance will not build a new instance.
    /// </summary>
    public static bool IsDelete;
    private static BaseTemplateManager Instance;
    public GameObject BasePlayersRoot;
    public GameObject BasePropRoot;
    public GameObject CharacterTemplet;
    public GameObject ManPlayerTemplate;
    public GameObject TemplateManager;
    public GameObject WomanPlayerTemplate;

    protected virtual void Init()
    {
        TemplateManager = new GameObject("TemplateManager");
        // The roots must exist before InitTemplate runs, because it parents every template under
        // BasePlayersRoot. A root is created only when TemplateManager has no child with that name
        // yet.
        CheckRootObj(ref BasePlayersRoot, "BasePlayersRoot");
        CheckRootObj(ref BasePropRoot, "BasePropRoot");
        InitTemplate();
        AvCharacterCompany.Instance.ActiveShowStage(false);
    }

    private void InitTemplate()
    {
        CharacterTemplet = ResLoader.LoadAndCreat("Prefab/Game/NewGame/PlayerControl", BasePlayersRoot.transform);
        CharacterTemplet.Hide();
        WomanPlayerTemplate = CreateTemplatePlayer(BasePlayersRoot.gameObject, "FemaleTemplate");
        WomanPlayerTemplate.Hide();
        ManPlayerTemplate = CreateTemplatePlayer(BasePlayersRoot.gameObject, "MaleTemplate", AvatarGender.Male);
        ManPlayerTemplate.Hide();
    }

    /// <summary>
    /// Builds a low-detail avatar of the given gender, strips its dynamic bones and returns its
    /// GameObject; the gender defaults to female.
    /// </summary>
    private GameObject CreateTemplatePlayer(GameObject parent, string playerName,
        AvatarGender gender = AvatarGender.Female)
    {
        var control = new AvatarCharacterControl.Builder()
            .Gender(gender)
            .Name(playerName)
            .BuildLow(parent, true, true);
        control.RemoveAllDynamicBone(true);
        return control.gameObject;
    }

    /// <summary>
    /// Instantiates typeObj under root, renames it and makes it visible, which turns the hidden
    /// control template into a live copy.
    /// </summary>
    private GameObject CreateControl(GameObject typeObj, Transform root, string name)
    {
        var control = Object.Instantiate(typeObj, root);
        control.name = name;
        control.Show();
        return control;
    }


    private void CheckRootObj(ref GameObject rootObj, string name)
    {
        if (!TemplateManager.transform.Find(name))
        {
            rootObj = new GameObject(name);
            rootObj.transform.SetParent(TemplateManager.transform, false);
        }
    }

    public virtual void DestroyTemplateManager()
    {
        Singleton<ObjectPool>.Instance.Clean();
        // Destroying the root also destroys both child roots and every template parented under
        // them.
        Object.Destroy(TemplateManager);
        Instance = null;
        // With Instance null and IsDelete true, later GetInstance calls return null instead of
        // rebuilding.
        IsDelete = true;
    }


    public void InitOtherTemplet(List<EffectInfoTemplate> templateList)
    {
        // Each entry pre-fills the pool for its type with Count copies of its effect object,
        // parented under BasePropRoot.
        for (var i = 0; i < templateList.Count; i++)
        {
            var effectInfoTemplate = templateList[i];
            Singleton<ObjectPool>.Instance.Init(effectInfoTemplate.Type, effectInfoTemplate.EffectObj,
                BasePropRoot.transform, effectInfoTemplate.Count);
        }
    }

    public void ResetEffectPool(PoolObjectType type)
    {
        // Every shown object of the type is pushed back into the pool, and then the returned list
        // is emptied.
        var typeAllShowObject = Singleton<ObjectPool>.Instance.GetTypeAllShowObject(type);
        for (var i = 0; i < typeAllShowObject.Count; i++)
            Singleton<ObjectPool>.Instance.Push(type, typeAllShowObject[i]);
        typeAllShowObject.Clear();
    }

    #region 克隆玩家模型

    public GameObject ClonePlayerModel(AvatarGender gender, string cloneName)
    {
        // A container with the clone name under BasePlayersRoot holds the copy. Any gender other
        // than Female uses the male template.
        var go = new GameObject(cloneName);
        go.transform.SetParent(BasePlayersRoot.transform, false);
        //克隆玩家
        var control = CreateControl(CharacterTemplet, go.transform, cloneName);
        (gender == AvatarGender.Female ? WomanPlayerTemplate : ManPlayerTemplate)
            .GetComponent<AvatarCharacterControl>().CloneLow(control, control1 =>
            {
                // Runs when the template is cloned onto control. It adds the running effect,
                // applies the clone name and shows the object.
                control1.gameObject.AddComponent<AvatarRunningEffectControl>().YellowToBlue();
                control1.gameObject.name = cloneName;
                control1.gameObject.Show();
            });
        return control;
    }

    #endregion

    #region 单例

    public static BaseTemplateManager GetInstance()
    {
        if (Instance == null && !IsDelete)
        {
            Instance = new BaseTemplateManager();
            Instance.Init();
        }

        return Instance;
    }

    #endregion
}
