/*
 * Game event ids start at 1000 and count up by one, so UpdateTheme is 1001 and RoomState is 1002.
 * Inserting a member in the middle shifts every later value, including any value already stored or
 * sent elsewhere.
 */
using UnityEngine;

public enum GameEventID
{
    UpdateExp = 1000,
    UpdateTheme,
    RoomState,
    Attack,
    IsEnableEasyTouch,
    CreatePlayer,
    SetAllPlayerPos,
    RemovePlayer,
    ResetGame,
    NewGameOtherPlayerStartMove,
    NewGameOtherPlayerMove,
    NewGameOtherPlayerStopMove,
    NewGameOtherPlayerAttack,
    NewGameOtherPlayerAttackCheck,
    NewGameHideGold,
    NewGameRefreshGold,
    NewGameChangeRole,
    NewGameTurn,
    SnowballFightOtherPlayerMove,
    SnowballFightOtherPlayerStopMove,
    SnowballFightOtherPlayerReadyAttack,
    SnowballFightOtherPlayerAttack,
    SnowballFightAllPlayerAttackResulCheck,
    SnowballFightChangeRole,
    SnowballFightHelpUnfreeze,
    SnowballFightChangeReadyShootState,
    SnowballFightAllPlayerUnfreeze,
    SnowballFightOtherPlayerHelpUnfreeze,
    SnowballFightAllPlayerInvincibleOver,
    SnowballFightOtherPlayerCreateSnowBall,
    SnowballFightIsShowHUD,
}
