/*
 * Top-layer popup that shows one tower floor: its full name, required level, description and
 * monster portraits. Init must run first; it finds the widgets and prepares the monster slots,
 * which ShowItem then fills. The fight button opens a group selection panel, and its callback
 * records the floor's layer, loads the floor's map and closes the tower views.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.StateLevel;
using Com.Game.Module.Trump;
using Proto;
using UnityEngine;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerInfoView : BaseView<ClimbTowerInfoView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        private Button btnClose;
        public Button btnOpenFight;
        private UILabel fb_name;
        private UILabel labDesc;
        private UILabel labLvl;

        private ClimbTowerItem item;
        private List<MonsterContainer> monsterContainerList;

        public void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate(GameObject obj)
            {
                this.CloseView();
            };

            btnOpenFight = FindInChild<Button>("btn_fight");
            btnOpenFight.onClick = OpenFight;

            labDesc = FindInChild<UILabel>("desc");
            fb_name = FindInChild<UILabel>("fb_name");
            labLvl = FindInChild<UILabel>("fb_lvl");

            monsterContainerList = new List<MonsterContainer>();

            GameObject tGoMonster = FindChild("monsters");
            // Each child of the monsters node becomes a hidden slot that ShowItem later fills.
            for (int i = 0; i < tGoMonster.transform.childCount; i++)
            {
                MonsterContainer monsterContainer = tGoMonster.transform.GetChild(i).gameObject.AddMissingComponent<MonsterContainer>();
                monsterContainer.Init();
                monsterContainer.SetActive(false);
                monsterContainerList.Add(monsterContainer);
            }

            // Slots are ordered by world x, so monsters fill them from left to right whatever
            // their order in the hierarchy.
            monsterContainerList.Sort(delegate(MonsterContainer a, MonsterContainer b)
            {
                return a.transform.position.x.CompareTo(b.transform.position.x);
            });
        }

        public void ShowItem(ClimbTowerItem item)
        {
            this.OpenView();
            this.item = item;
            fb_name.text = Singleton<ClimbTowerMode>.Instance.GetFullName(item.ThroughVo);
            SysMapVo tArrMapVo = BaseDataMgr.instance.GetMapVo((uint)item.ThroughVo.map_id);
            labLvl.text = LanguageManager.GetWord("ClimbTowerInfoView_100") + tArrMapVo.lvl.ToString();
            labDesc.text = tArrMapVo.desc;

            uint[] monsters = BaseDataMgr.instance.GetMapMonList((uint)item.ThroughVo.map_id);
            List<SysMonsterVo> sysMonsters = new List<SysMonsterVo>();
            int monsterindex = 0;
            foreach (uint idItem in monsters)
            {
                SysMonsterVo tMonsterVo = BaseDataMgr.instance.getSysMonsterVo(idItem);
                sysMonsters.Add(tMonsterVo);
            }

            // Monsters of quality 3 are moved ahead of all others. Other pairs compare as equal,
            // and List.Sort is not stable, so their relative order is not guaranteed.
            sysMonsters.Sort(delegate (SysMonsterVo l, SysMonsterVo r)
            {
                if ((int)l.quality == 3 && (int)r.quality == 3)
                {
                    return 0;
                }
                if ((int)l.quality == 3)
                {
                    return -1;
                }
                if ((int)r.quality == 3)
                {
                    return 1;
                }
                return 0;
            });

            // All slots are hidden first, so slots left over from a floor with more monsters do
            // not stay visible.
            foreach (MonsterContainer container in monsterContainerList)
            {
                container.SetActive(false);
            }

            // Requires no more monsters than slots. For example, three monsters with five slots
            // show slots 0 to 2 and leave slots 3 and 4 hidden.
            foreach (SysMonsterVo monsterVo in sysMonsters)
            {
                monsterContainerList[monsterindex].setMonster((uint)monsterVo.id, ViewLayer.TopUILabyer);
                monsterContainerList[monsterindex].SetActive(true);
                monsterindex++;
            }
        }

        private void OpenFight(GameObject obj)
        {
            // For an item that is not a fight map, the button does nothing.
            if (item.IsFightMap)
            {
                Singleton<LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.Temp, choiceTrumpBack);
            }
        }

        void choiceTrumpBack( LingBaoGroupVO vo )
        {
            // The layer is stored before the scene change starts, so the tower mode knows which
            // floor is being entered.
            Singleton<ClimbTowerMode>.Instance.Layer = item.ThroughVo.layer;

            Singleton<com.game.module.map.MapMode>.Instance.changeScene((uint)item.ThroughVo.map_id, true, 5f, 1.5f);

            Singleton<ClimbTowerControl>.Instance.CloseClimbTowerView();

            Singleton<StateLevelMenuView>.Instance.CloseView();
        }
    }
}
