using System.Collections.Generic;
using UnityEngine;

public class ActionInfoVO : MaterialCommonData
{
    public string resourceUrl;
    public int zipSize;
    /// <summary>
    /// applyGender is not read by IsSupportAction; that check uses only oppositeGender.
    /// </summary>
    public int applyGender;//适用性别 3:通用 2:女 1:男
    public int oppositeGender;//仅对该性别生效
    public int unlockLevel;
    public bool locked;
    public string showName;
    public string showText;
    public int actionType;

    public string localPath;

    /// <summary>
    /// True for any gender when oppositeGender is 0 or the gender is Unknown. Otherwise the numeric
    /// values must be equal, e.g. oppositeGender 2 matches only the GenderType whose value is 2.
    /// </summary>
    public bool IsSupportAction(GenderType gender)
    {
        if (oppositeGender == 0 || gender == GenderType.Unknown)
        {
            return true;
        }
        return (int)oppositeGender == (int)gender;
    }
}

public class ActionTagInfoVO
{
    public int id;
    public List<ActionInfoVO> actionList;
    public string name;
    public bool hasLocked;//是否含有未解锁动作
}
