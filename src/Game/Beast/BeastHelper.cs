/*
 * Static accessors that load the beast game's board sprites from one resource folder by fixed
 * asset name. Every accessor goes through BeastSprite, which prefixes the folder path and calls
 * ResLoader.Load, so nothing is cached here and each call loads again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Beast
{
    /// <summary>
    /// 控制显示界面调的方法
    /// </summary>
    public class BeastHelper
    {
        private static Sprite BeastSprite(string beastName)
        {
            return ResLoader.Load<Sprite>("UI/Game/Beast/AB/" + beastName, false);
        }

        public static Sprite EmptySprite()
        {
            return BeastSprite("game_doushouqi_shousidiao");
        }

        public static Sprite BoxSprite()
        {
            return BeastSprite("game_doushouqi_muxiangzi");
        }

        public static Sprite RedSprite()
        {
            return BeastSprite("game_doushouqi_shoudz_hong");
        }

        public static Sprite BlueSprite()
        {
            return BeastSprite("game_doushouqi_shoudz_lan");
        }

        public static Sprite RedCircleSprite()
        {
            return BeastSprite("game_doushouqi_shouwz_hong");
        }

        public static Sprite BlueCircleSprite()
        {
            return BeastSprite("game_doushouqi_shouwz_lan");
        }

        /// <summary>
        /// Builds a new eight-entry list on every call, ordered by asset name from mouse up to
        /// elephant. Callers that index into it depend on that order.
        /// </summary>
        public static List<Sprite> Animals()
        {
            return new List<Sprite>
            {
                BeastSprite("Game_Doshouqi_Mouse"),
                BeastSprite("Game_Doshouqi_Cat"),
                BeastSprite("Game_Doshouqi_Dog"),
                BeastSprite("Game_Doshouqi_Worf"),
                BeastSprite("Game_Doshouqi_Eopard"),
                BeastSprite("Game_Doshouqi_Tiger"),
                BeastSprite("Game_Doshouqi_Lion"),
                BeastSprite("Game_Doshouqi_Elephant"),
            };
        }
    }
}
