/*
 * Displays one field-boss config entry as a row: monster name and level, an underlined map name,
 * reward icons and a dead marker. Awake caches the child widgets once, guarded by isInit. setInfo
 * calls Awake itself, so it works even before Unity has run Awake, then stores bossVO and fills
 * the row. Clicking the map name auto-paths to that boss's map and closes ExperienceView.
 */
using UnityEngine;
using Proto;
using com.game.module.test;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.autoroad;
using com.game.vo;
namespace com.game.module.WildBoss
{
    public class WildBossGuidItem : MonoBehaviour
    {
        private UILabel lab_lv;
        private UILabel lab_name;
        private UILabel lab_map;
        private UISprite sp_dead;
        private ItemAsynCreater gr_items;

        private bool isInit;

        void Awake()
        {
            if (isInit) { return; }
            isInit = true;

            lab_lv = NGUITools.FindInChild<UILabel>(gameObject, "lab_lv");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            lab_map = NGUITools.FindInChild<UILabel>(gameObject, "lab_map");
            sp_dead = NGUITools.FindInChild<UISprite>(gameObject, "sp_dead");
            NGUITools.SetActive(sp_dead, false);
            // The handler reads bossVO when clicked, so it uses whatever the latest setInfo
            // stored.
            NGUITools.FindInChild<UIWidgetContainer>(lab_map.gameObject).onClick = delegate(GameObject e) { 
				AutoRoad addpath = AutoRoad.intance;
				
                addpath.moveTo(new RunPathVo((uint)bossVO.map, 0f, 0f, string.Empty, "n"), null);
                //寻到后关闭面板
                Singleton<ExperienceView>.Instance.CloseView();
            };

            gr_items = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "gr_items"));
            gr_items.itemTemplete = NGUITools.FindChild(gameObject, "gr_items/item");
        }

        public void setInfo(SysWildBossVo bossVO, int i) {
            Awake();
            this.bossVO = bossVO;

            SysMonsterVo monsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)bossVO.monster);
            lab_name.text = monsterVO.name;
            lab_lv.text = "" + monsterVO.lvl;
            // [u] and [-] are NGUI markup that underline the map name.
            lab_map.text = "[u]" + BaseDataMgr.instance.GetDataById<SysMapVo>((uint)bossVO.map).name + "[-]";
            InitReward();
        }
        // 初始化奖励
        private void InitReward() {
            uint[] show_reward = bossVO.show_reward;
            for (int i = 0; i < show_reward.Length; ++i)
            {
                // goodsID is declared inside the loop, so each icon callback captures its own id.
                uint goodsID = show_reward[i];
                gr_items.Add<ItemContainer>((e) =>
                {
                    e.initContainer();
                    e.setGoods(goodsID);
                    e.updateGoodsSprite();
                });
            }
            gr_items.Reposition();
        }
        public SysWildBossVo bossVO;
        private void OnEnterClick(GameObject go) { 
        }

        public void SetState(uint state) {
            // Only state 2 shows the dead marker; any other value hides it.
            NGUITools.SetActive(sp_dead, state == 2);
        }
    }
}
