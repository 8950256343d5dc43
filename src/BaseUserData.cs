/*
 * Holds the seat position, status and score shared by room users, each as a property over a
 * private field, and the second constructor sets only the position.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseUserData : BaseData
{
    // 位置：0～5
    private int cht;
    public int position
    {
        get { return cht; }
        set { cht = value; }
    }
    // 状态
    private int chu;
    public int status
    {
        get { return chu; }
        set { chu = value; }
    }
    // 积分
    private int chv;
    public int score
    {
        get { return chv; }
        set { chv = value; }
    }

    #region constructor
    public BaseUserData()
    {
    }

    public BaseUserData(int position)
    {
        this.position = position;
    }
    #endregion
}
