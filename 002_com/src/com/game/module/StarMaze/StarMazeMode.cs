/*
 * Client state for the star maze: holds CanEnter, the exchange goods list and the last star maze
 * map id, and relays events. StarMaze subscribes OnChangeMap to MapMode. On the first event with
 * code 40010, OnChangeMap shows a localized prefix plus the new map's name and then unsubscribes.
 * Maze info messages are re-raised as MazeInfoListUpdate. Every ShowTips assignment forwards the
 * value to ExperienceMode as a button update for 158.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;

using Proto;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.Public.Message;
using com.game.module.fight.arpg;
using com.u3d.bases.display.character;
using com.u3d.bases.debug;
using com.game.Public;
using com.game.module.effect;
using com.game.module.Experience;////! 活动预告模块
using com.game.module.PrimordialSpirit;
using com.game.module.GuardSprite;
namespace com.game.module.StarMaze
{
    public class StarMazeMode : BaseMode<StarMazeMode>
    {  
        /// <summary>
        /// Event codes raised through DataUpdate; StarExchangeView redraws on
        /// ExchangeGoodsListUpdate.
        /// </summary>
        public const int ExchangeGoodsListUpdate = 1001;
        public const int MazeInfoListUpdate = 1002;

        /// <summary>
        /// Localized once, at class initialization, and reused for every map-change message.
        /// </summary>
        private static string string1 = LanguageManager.GetWord("StarMazeMode_100");
        private static string string2 = LanguageManager.GetWord("StarMazeMode_200");
        public bool CanEnter = false;
        /// <summary>
        /// Zero means the last handled map change did not land in a star maze map.
        /// </summary>
        public int lastStarMazeMapID = 0;

        public List<PCustomDataType.PKeyValue> exchangeGoodsList = new List<PCustomDataType.PKeyValue>();

        public override bool ShowTips
        {
            set
            {
                base.ShowTips = value;
                UpdateActBtnState();
            }
            get
            {
                return base.ShowTips;
            }
        }

        public void StarMaze()
        {
            // OnChangeMap removes this subscription itself once it handles a 40010 event, so each
            // call reports one map change.
            Singleton<MapMode>.Instance.dataUpdated += OnChangeMap;
        }

        public void OnChangeMap(object sender, int code)
        {
            if (code == 40010)
            {
                if (AppMap.Instance.mapParser.IsStarMaze)
                {
                    // Messages appear only for a move between star maze maps. With last id 305,
                    // moving to 304 or 305 uses string1 and moving to 306 uses string2. A first
                    // entry only records the id.
                    if (lastStarMazeMapID > 0)
                    {
                        if (lastStarMazeMapID >= AppMap.Instance.mapParser.MapVo.id)
                        {
                            MessageManager.Show(string1 + AppMap.Instance.mapParser.MapVo.name, MessageManager.ShowType.NORMAL);
                        }
                        else
                        {
                            MessageManager.Show(string2 + AppMap.Instance.mapParser.MapVo.name, MessageManager.ShowType.NORMAL);
                        }
                    }
                    lastStarMazeMapID = AppMap.Instance.mapParser.MapVo.id;
                }
                else
                {
                    // Landing on a map that is not a star maze uses string1 and clears
                    // lastStarMazeMapID.
                    MessageManager.Show(string1 + AppMap.Instance.mapParser.MapVo.name, MessageManager.ShowType.NORMAL);
                    lastStarMazeMapID = 0;
                }
                Singleton<MapMode>.Instance.dataUpdated -= OnChangeMap;
            }
        }
        public void OnUpdateMazeInfo(StarMazeActivityInfoMsg_74_8 msg)
        {
            DataUpdateWithParam(MazeInfoListUpdate, msg);
        }
        private void UpdateActBtnState()
        {
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(
                ExperienceMode.UPDATE_EXPERIENCE_BTN_STATE,
                new ExperienceActBtnUpdateEvent( 158, ShowTips));
        }
    }
}
