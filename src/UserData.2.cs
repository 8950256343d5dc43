using System;
using UnityEngine;

/// <summary>
/// Only fields without NonSerialized take part in serialization.
/// </summary>
[System.Serializable()]
public class UserData
{
    /// <summary>
    /// 头像全链接
    /// </summary>
    public string avatar;

    /// <summary>
    /// 金币数
    /// </summary>
    public int coin;
    public string otherAvatar;
    /// <summary>
    /// 宠物皮肤
    /// </summary>
    public string otherPetSkin;

    /// <summary>
    /// 是否为其他玩家
    /// </summary>
    public bool isOthers;

    /// <summary>
    /// 国家
    /// </summary>
    public string country;

    /// <summary>
    /// 本次对战分数
    /// </summary>
    public int dataScore;

    /// <summary>
    /// The attribute applies to the next field despite the comment in between. figure stays null
    /// after deserializing and must be set again.
    /// </summary>
    [NonSerialized]
    /// 用户图像贴图
    public Sprite figure;

    /// <summary>
    /// 鲜花数
    /// </summary>
    public int flower;

    /// <summary>
    /// 性别
    /// </summary>
    public Avatar.AvatarGender gender;

    /// <summary>
    /// 禁止点击
    /// </summary>
    public bool isInvalid;

    /// <summary>
    /// 是否为机器人
    /// </summary>
    public bool isRobot;

    /// <summary>
    /// 是否站位
    /// </summary>
    public bool isSit;

    /// <summary>
    /// 短号
    /// </summary>
    public int lessID;

    /// <summary>
    /// 资料完整性
    /// </summary>
    public int profit;

    /// <summary>
    /// 获得雷数
    /// </summary>
    public int rMineCount;

    /// <summary>
    /// 段位分
    /// </summary>
    public int rankScore;

    /// <summary>
    /// 得分
    /// </summary>
    public int score;
    public string userName;
    /// <summary>
    /// roomId is an int, matching the int roomId taken by the room delegates and operations.
    /// </summary>
    public int roomId;

    public int level;
    public int gift;
    public string active;
}
