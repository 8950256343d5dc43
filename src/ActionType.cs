/// <summary>
/// Values are implicit, 0 to 10, with Idle as the default. Inserting a name shifts every later
/// number.
/// </summary>
public enum ActionType
{
    Idle,
    Run,
    Icebound,
    Attack,
    HelpUnfreeze,
    ReadyUp,
    ReadyDown,
    Unfreeze,
    ReadyLeft,
    ReadyRight,
    ReadyIdle,
    Interactive = 2 // ActionInfoVO.actionType of a double action (1 is solo)
}
