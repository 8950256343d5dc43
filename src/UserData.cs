/*
 * Describes one user in a room, adding profile, queue, ready and role fields to the seat data it
 * inherits. InstanceNoneUser makes role-None placeholders for empty seats, and CompareTo orders
 * users by score, highest first, which is the order the room service's top-scorer lookup relies
 * on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class UserData : BaseUserData, IComparable<UserData>
{
    // 昵称
    private string chw;
    public string nickName
    {
        get { return chw; }
        set { chw = value; }
    }
    // 头像地址
    private string chx;
    public string headUrl
    {
        get { return chx; }
        set { chx = value; }
    }
    // 男或女
    public string halfBodyImg;
    private MineData.Gender chy;
    public MineData.Gender gender
    {
        get { return chy; }
        set { chy = value; }
    }
    // 礼物地址
    private string chz;
    public string giftUrl
    {
        get { return chz; }
        set { chz = value; }
    }
    // 排队
    private bool cia;
    public bool lineUp
    {
        get { return cia; }
        set { cia = value; }
    }
    // 准备状态
    private MineData.ReadyState cib;
    public MineData.ReadyState ready
    {
        get { return cib; }
        set { cib = value;}
    }
    // 选手 or 观战
    private MineData.Role cic;
    public MineData.Role role
    {
        get { return cic; }
        set { cic = value; }
    }

    #region constructor
    public UserData()
    {
    }

    public UserData(MineData.Role role, int position) : base(position)
    {
        this.role = role;
    }
    #endregion

    /// <summary>
    /// A userId of 0 counts as no user, and the room service leaves such users out of its userId
    /// dictionary.
    /// </summary>
    public bool IsOpenIdValid
    {
        get { return userId != 0; }
    }

    /// <summary>
    /// Builds a placeholder for an empty seat: role None at the given position, with no profile
    /// fields set.
    /// </summary>
    public static UserData InstanceNoneUser(int position)
    {
        UserData user = new UserData(MineData.Role.None, position);
        return user;
    }

    /// <summary>
    /// Sorts higher scores first: a user scoring 5 compared with one scoring 9 gets 1, so it goes
    /// after the 9; equal scores compare as 0.
    /// </summary>
    public int CompareTo(UserData other)
    {
        if (score != other.score)
        {
            return score < other.score ? 1 : -1;
        }
        return 0;
    }
}
