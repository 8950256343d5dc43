/*
 * Plain data shapes for a board game's messages: the current match, turn starts, step results,
 * piece moves, game over and draw replies. Positions travel as JungleLocationModel, and step
 * results copy them into JunglePointModel objects. None of these types checks coordinates or
 * codes.
 */
using System.Collections.Generic;

namespace Game.Beast
{
    public class JungleCompetitionModel
    {
        //当前棋局信息
        public BeastCompetitionModel competition;
    }

    public class JunglePointModel
    {
        public long x;//棋盘的x坐标

        public long y;//棋盘的y坐标

        public JunglePointModel(long x, long y)
        {
            this.x = x;
            this.y = y;
        }
    }

    //回合开始推送消息
    public class JungleRoundStepStartModel
    {
        public List<long> currentPlayerIds; //当前行动的玩家id
        public long countdownSec; //倒计时的秒数
    }

    //回合结果推送
    public class JungleRoundStepResultModel
    {
        public JungleActionType type;//动作类型
        public JungleLocationModel curPoint;//当前位置
        public JungleLocationModel nextPoint;//下一个位置
        public long userId;

        //返回当前位置的JunglePointModel
        public JunglePointModel CurrrentPoint()
        {
            // Builds a new point from curPoint's coordinates, so changing the result leaves
            // curPoint untouched.
            return new JunglePointModel(curPoint.x, curPoint.y);
        }

        //返回下一个位置的JunglePointModel
        public JunglePointModel NextPoint()
        {
            // A step with no destination leaves nextPoint null, and callers then get null instead
            // of a point, so they must check before using it.
            if (nextPoint != null)
                return new JunglePointModel(nextPoint.x, nextPoint.y);

            return null;
        }
    }

    //落子推送
    public class JungleGoPieceModel
    {
        public JungleActionType type;//动作类型
        public JungleLocationModel curPoint; //当前位置
        public JungleLocationModel nextPoint;//下一个位置

        /// <summary>
        /// 若type为1，表示移动棋子，即落子行动，则参数为空。
        /// 若type为2/3，表示吃子，则参数为吃子结果：1吃子 2提子。
        /// </summary>
        public JungleStatus status;
        public long userId;

        //构造函数
        public JungleGoPieceModel(JungleActionType type, JungleLocationModel curPoint, JungleStatus status, JungleLocationModel nextPoint, long userId)
        {
            this.type = type;
            this.curPoint = curPoint;
            this.status = status;
            this.nextPoint = nextPoint;
            this.userId = userId;
        }
    }

    //结算推送
    public class JungleGameOverModel
    {
        public int result; //胜负 1获胜 2失败
        public int type; //输的原因：逃跑1 超时2 落败3 决胜负4
        public int countdown; //返回大厅倒计时 秒数 
        public List<RankingListData> rankingList;
        public List<GameOverMeadlVO> medalList;
    }

    //动物棋的位置
    public class JungleLocationModel
    {
        public long x; //x坐标
        public long y; //y坐标

        //交换 y->x坐标
        public void SwitchXy()
        {
            // XOR swap exchanges x and y in place without a temporary: with x=2 and y=5, x becomes
            // 7, then y=5^7=2, then x=7^2=5.
            x = x ^ y;
            y = y ^ x;
            x = x ^ y;
        }
    }

    //游戏和局
    public class JungleGameDrawResultModel
    {
        //状态：0拒绝，1同意
        public DrawStatus status;

        public enum DrawStatus
        {
            DisAgree = 0,
            Agree = 1
        }

        //是否同意和局
        public bool IsAgree()
        {
            // Only Agree counts as consent; DisAgree, or any other integer cast to DrawStatus,
            // gives false.
            if (status == DrawStatus.Agree)
                return true;
            else
                return false;
        }
    }
}
