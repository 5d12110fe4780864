/*
 * Row widget for one star maze entry. setInfo fills in the NPC name, the current/max count, the
 * map name and the reward icons from a PStarMazeInfo and its NPC and map table rows. Clicking the
 * map label starts auto-pathing to the entry's map and coordinates, then closes ExperienceView and
 * StarMazeActivityView.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.StarMaze;
using com.game.data;
using Proto;
using com.game.manager;
namespace com.game.module.StarMaze
{
    public class StarMazeItem : MonoBehaviour
    {
        UILabel lab_lv;
        UILabel lab_name;
        UILabel lab_map;
        UISprite sp_dead;
        ItemAsynCreater gr_items;
        /// <summary>
        /// Lets setInfo call Awake itself before Unity does, while the child lookups and the click
        /// handler are still set up only once.
        /// </summary>
        private bool isInit;
        public PCustomDataType.PStarMazeInfo mazeVO;
        public StarMazeItem()
        {
        }
        void Awake()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            lab_lv = NGUITools.FindInChild<UILabel>(gameObject, "lab_lv");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_map = NGUITools.FindInChild<UILabel>(gameObject, "lab_map");
            sp_dead = NGUITools.FindInChild<UISprite>(gameObject, "sp_dead");
            NGUITools.SetActive(sp_dead, false);
            // The handler reads mazeVO at click time, so it uses the entry from the most recent
            // setInfo call.
            NGUITools.FindInChild<UIWidgetContainer>(lab_map.gameObject).onClick = delegate(GameObject e)
            {
                autoroad.AutoRoad.intance.moveTo(new autoroad.RunPathVo(mazeVO.mapid, mazeVO.x, mazeVO.y, mazeVO.id.ToString(), "tznpc"));
                Singleton<ExperienceView>.Instance.CloseView();
                Singleton<StarMazeActivityView>.Instance.CloseView();
            };
            gr_items = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "gr_items"));
            gr_items.itemTemplete = NGUITools.FindChild(gameObject, "gr_items/item");
        }

        public void setInfo(PCustomDataType.PStarMazeInfo vo, int i)
        {
            Awake();
            mazeVO = vo;
            SysNpcVo nvo = BaseDataMgr.instance.GetDataById<SysNpcVo>(vo.npcid);
            lab_name.text = nvo.name;
            // Shown as current over maximum; curNum 2 and maxNum 5 give 2/5.
            lab_lv.text = vo.curNum + "/" + vo.maxNum;
            SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(vo.mapid);
            lab_map.text = "[u]" + mapVo.name+"[-]";
            // Here the marker follows isPass, while SetState shows it only for state 2.
            NGUITools.SetActive(sp_dead, vo.isPass);
            InitReward();
        }

        void InitReward()
        {
            List<uint> gList = mazeVO.reward;
            for (int i = 0; i < gList.Count; i++)
            {
                // goodsID is declared inside the loop, so each lambda captures its own copy
                // instead of all of them seeing the last id.
                uint goodsID = gList[i];
                gr_items.Add<ItemContainer>(delegate(ItemContainer e)
                {
                    e.initContainer();
                    e.setGoods(goodsID);
                    e.updateGoodsSprite();
                });
            }
            gr_items.Reposition();
        }
        void OnEnterClick(GameObject go)
        {
        }
        public void SetState(uint state)
        {
            // Any state other than 2 hides the marker.
            NGUITools.SetActive(sp_dead,state == 2);
        }
    }
}
