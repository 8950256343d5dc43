//业务数据
public class AnimationConfigData : MaterialCommonData
{
    /// <summary>
    /// Action config for avatar animations; applyGender and unlockLevel limit who can use the
    /// action.
    /// </summary>
    public int actionType;        //动作类型
    public int applyGender;       //动作应用性别
    public string iconUrl;     //动作图标URL
    public string sourceUrl;  //动作资源URL
    public string name;    //动作名称
    public int unlockLevel;       //动作解锁等级 
}
