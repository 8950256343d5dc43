/*
 * Holds one board match's state as public fields; the board is a list of lists of BeastModel,
 * filled and read by callers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Beast
{
    public class BeastCompetitionModel
    {
        //先手玩家id
        public long firstGoUserId;
        //胜者
        public long winner;
        //状态  1开始 2结束
        public int status;
        //当前操作用户
        public long curOperateUser;
        //最后操作时间
        public long lastOperateTime;
        //剩余时间
        public long remainTimeMs;
        public List<List<BeastModel>> checkerboard;
    }
}
