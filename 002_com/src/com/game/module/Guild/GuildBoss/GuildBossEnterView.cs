/*
 * Shows a popup for one guild boss item with the boss model, HP bar, up to four reward slots, the
 * map description and a damage ranking. ShowItem stores the item before opening, since every
 * refresh reads its GuildBossVo. On open the view asks for a fresh ranking, draws whatever ranking
 * and info are cached, and hides GuildBossView's models; closing shows them again. While
 * registered, dataUpdated events of type UPDATE_BOSS_RANK redraw the ranking. The fight button
 * opens the trump group panel, and its callback changes the scene to the boss's map.
 */
using com.game.data;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.module.fight.arpg;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.consts;
using com.game.vo;
using com.game.Public.UICommon;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Trump;
using com.u3d.bases.controller;
using com.game.sound;
using Proto;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossEnterView : BaseView<GuildBossEnterView>
    {
        //ui
        private UILabel labTitle;
        private Button btnClose;

        private GameObject modelBg;
        private UISlider sldHp;
        private UILabel labHp;
        private UISprite spriteWuhang;
        private UILabel labName;
        /// <summary>
        /// Four reward slots, filled in order from show_reward.
        /// </summary>
        private List<ItemContainer> items;

        private Button btnFight;
        private UILabel labBossName;
        private UILabel labDesc;

        private UIGrid gridRank;
        private GameObject rankItem;
        /// <summary>
        /// Pool of ranking rows; index 0 is the scene's template row, so the template is reused as
        /// the first row.
        /// </summary>
        private List<GameObject> rankObjs;

        private GameObject noneObj;

        BaseDisplay display;
        /// <summary>
        /// The carousel item this popup was opened for; it must be set before OpenView.
        /// </summary>
        GuildBossItem item;

        public override string url
        {
            get
            {
                return "UI/Guild/GuildBossEnter.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("BG/title/label");
            btnClose = FindInChild<Button>("btn_return");

            //boss
            modelBg = FindChild("part_1/juesebg");
            labHp = NGUITools.FindInChild<UILabel>(gameObject, "part_1/sld_gundongtiao/value");
            sldHp = NGUITools.FindInChild<UISlider>(gameObject, "part_1/sld_gundongtiao");
            labName = FindInChild<UILabel>("part_1/colour/name");
            spriteWuhang = FindInChild<UISprite>("part_1/colour/wuhang");

            //boss desc
            noneObj = FindChild("part_3/none");
            noneObj.SetActive(false);
            items = new List<ItemContainer>();
            // Children "item1" to "item4" get an ItemContainer, added if missing, scaled to 0.4.
            for (int i = 1; i <= 4; i++)
            {
                GameObject item = FindChild("part_1/item" + i);
                ItemContainer cont = NGUITools.AddMissingComponent<ItemContainer>(item);
                cont.initContainer();
                items.Add(cont);
                cont.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            }
            labBossName = FindInChild<UILabel>("part_2/name");
            labDesc = FindInChild<UILabel>("part_2/desc");

            //fight
            btnFight = FindInChild<Button>("part_3/btn_fight");
            btnFight.onClick = FightOnClick;
            btnClose.onClick = CloseOnClick;

            //rank
            gridRank = NGUITools.FindInChild<UIGrid>(gameObject, "part_3/ScrolView/grid");
            rankItem = NGUITools.FindChild(gameObject, "part_3/ScrolView/grid/item");
            rankItem.SetActive(false);
            rankObjs = new List<GameObject>();
            rankObjs.Add(rankItem);
            UIScrollView scroll = FindInChild<UIScrollView>("part_3/ScrolView");
            // Each grid reposition resets the scroll view, so a redrawn ranking starts from the
            // top.
            gridRank.onReposition += scroll.ResetPosition;
        }

        public void ShowItem(GuildBossItem item)
        {
            this.item = item;
            OpenView();
        }

        private void FightOnClick(GameObject go)
        {
            Singleton<LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.Temp, choiceTrumpBack);
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// The chosen group is not used; picking any group sends the player to the boss's map
        /// scene.
        /// </summary>
        private void choiceTrumpBack(LingBaoGroupVO vo)
        {
            Singleton<MapMode>.Instance.changeScene((uint)item.GuildBossVo.map, false, 5, 1.8f);
        }

        protected override void HandleAfterOpenView()
        {
            // The request may be skipped by the 60-second cooldown, so the cached ranking is drawn
            // right away. A later UPDATE_BOSS_RANK event redraws it.
            Singleton<GuildBossControl>.Instance.RequestGuildBossRank(Singleton<GuildBossMode>.Instance.bossSeq);
            UpdateBossRank();
            UpdateBossInfo();
            Singleton<GuildBossView>.Instance.ShowModel(false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GuildBossView>.Instance.ShowModel(true);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated += UpdateBossRankHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated -= UpdateBossRankHandle;
        }

        void UpdateBossRankHandle(object sender, int type)
        {
            // Ignores other update types from the mode.
            if (Singleton<GuildBossMode>.Instance.UPDATE_BOSS_RANK == type)
            {
                UpdateBossRank();
            }
        }

        public override void Destroy()
        {
            // Releases the view, then disposes the preview model so that no model outlives the
            // popup.
            base.Destroy();
            if (display != null)
            {
                display.Dispose();
                display = null;
            }
        }

        private void UpdateBossRank()
        {
            // Draws only a ranking that matches the current sequence, and only when boss info for
            // that sequence exists.
            if (Singleton<GuildBossMode>.Instance.bossRank != null && Singleton<GuildBossMode>.Instance.bossRank.seqId == Singleton<GuildBossMode>.Instance.bossSeq)
            {
                if (Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
                {
                    List<PCustomDataType.PGuildBossRank> ranks = Singleton<GuildBossMode>.Instance.bossRank.rankList;
                    int count = rankObjs.Count;
                    int count2 = ranks.Count;
                    noneObj.SetActive(count2 == 0);
                    // Grows the pool to the ranking size and never shrinks it. For example, a pool
                    // of 1 with 5 ranks clones 4 rows; surplus rows are hidden below.
                    for (int i = 0; i < count2 - count; i++)
                    {
                        GameObject rank = UnityEngine.Object.Instantiate(rankItem) as GameObject;
                        rank.gameObject.name = rankItem.gameObject.name;
                        rank.transform.parent = rankItem.transform.parent;
                        rank.transform.localPosition = Vector3.zero;
                        rank.transform.localRotation = Quaternion.identity;
                        rank.transform.localScale = new Vector3(1f, 1f, 1f);
                        NGUITools.SetLayer(rank, LayerMask.NameToLayer("NGUI"));

                        rankObjs.Add(rank);
                    }


                    // Bars are scaled to the highest damage, with a floor of 10. For example, a
                    // top damage of 4000 fills the first bar and 1000 shows 0.25; if all damages
                    // are under 10, a damage of 5 shows 0.5.
                    uint maxHp = 10;
                    for (int i = 0; i < ranks.Count; i++)
                    {
                        if (maxHp < ranks[i].damage)
                        {
                            maxHp = ranks[i].damage;
                        }
                    }

                    Proto.GuildBossInfoMsg_31_27 bossInfo = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];

                    for (int i = 0; i < rankObjs.Count; i++)
                    {
                        if (i < count2)
                        {
                            rankObjs[i].SetActive(true);
                            rankObjs[i].name = ranks[i].rank.ToString();
                            NGUITools.FindInChild<UILabel>(rankObjs[i], "rank").text = ranks[i].rank + ".";
                            NGUITools.FindInChild<UILabel>(rankObjs[i], "level").text = "Lv." + ranks[i].level;
                            NGUITools.FindInChild<UILabel>(rankObjs[i], "name").text = ranks[i].name;

                            UISprite sprite = NGUITools.FindInChild<UISprite>(rankObjs[i], "juese/touxiang");

                            sprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                            sprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(ranks[i].job);

                            UILabel lab = NGUITools.FindInChild<UILabel>(rankObjs[i], "sld_gundongtiao/value");
                            UISlider sld = NGUITools.FindInChild<UISlider>(rankObjs[i], "sld_gundongtiao");
                            sld.value = (float)(ranks[i].damage * 1f / maxHp);
                            lab.text = ranks[i].damage.ToString();

                            // The reward shown depends on this boss's table id and the row's rank.
                            int reward = Singleton<GuildBossMode>.Instance.GetRankReward(item.GuildBossVo.id, ranks[i].rank);
                            NGUITools.FindInChild<UILabel>(rankObjs[i], "reward").text = reward.ToString();

                        }
                        else
                        {
                            rankObjs[i].SetActive(false);
                        }
                    }
                    // Repositions after the rows are toggled, which also resets the scroll through
                    // onReposition.
                    gridRank.Reposition();
                }
            }
        }

        private void UpdateBossInfo()
        {
            // Without boss info for the current sequence, nothing is refreshed, including the
            // model.
            if (!Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
                return;

            GuildBossInfoMsg_31_27 bossInfo = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];

            // Same HP display as GuildBossItem, for example 2500 of 10000 gives 0.25 and "25%".
            sldHp.value = (bossInfo.bossHp * 1f / bossInfo.bossHpFull);
            labHp.text = (int)(bossInfo.bossHp * 100f / bossInfo.bossHpFull) + "%";

            // monVo is built on every call because its MonsterVO name is read below even when the
            // model already exists.
            MonsterVo monVo = new MonsterVo();
            monVo.Type = 400;
            monVo.monsterId = Convert.ToUInt32(item.GuildBossVo.boss);
            // The model is created only once while the view is alive; Destroy clears it.
            if (display == null)
            {
                monVo.Name = "monster";
                monVo.CurHp = 100000u;
                monVo.ModelLoadCallBack = (BaseDisplay dp) =>
                {
                    LoadMonsterCallback(dp, monVo.MonsterVO.model_radio);
                };
                display = MonsterDisplay.CreateMonster(monVo);
                display.GoBase.transform.parent = modelBg.transform;
            }

            string bossName = monVo.MonsterVO.name;
            labTitle.text = bossName;
            labBossName.text = bossName;
            labName.text = bossName;
            spriteWuhang.spriteName = UIUtils.GetFiveImageName(item.GuildBossVo.id);

            int[] rewards = StringUtils.GetArrayStringToInt(item.GuildBossVo.show_reward);
            // Slots beyond the parsed reward ids get the empty icon; for example, 2 ids fill slots
            // 0 and 1 and blank slots 2 and 3.
            for (int i = 0; i < items.Count; i++)
            {
                if (i < rewards.Length)
                {
                    Singleton<ItemManager>.Instance.InitItem(items[i], (uint)rewards[i], ItemType.BaseGoods);
                    items[i].setGoods((uint)rewards[i], 0u, true);
                }
                else
                {
                    Singleton<ItemManager>.Instance.InitItem(items[i], Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                }
            }

            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)item.GuildBossVo.map);
            labDesc.text = map.desc;
        }

        /// <summary>
        /// The parameter named monsterId carries the model_radio value passed by the load callback.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, int monsterId)
        {
            // A model that finishes loading after the popup closed is disposed instead of
            // attached.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }

            display.GoBase.transform.parent = modelBg.transform;
            // Unlike the carousel preview, this model sits on the "Viewport" layer and is pushed
            // to z -150.
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
            display.GoBase.transform.localPosition = new Vector3(0, 0, -150);
            if (item.GuildBossVo.id == 1)
            {
                // Same scale rule as the carousel: 60 × value / 100, times 1.33 for boss id 1.
                display.GoBase.transform.localScale = new Vector3(60, 60, 60) * monsterId * 0.01f * 1.33f;
            }
            else
            {
                display.GoBase.transform.localScale = new Vector3(60, 60, 60) * monsterId * 0.01f;
            }

            display.ChangeDire(3);
            MonsterAiController monsterAiController = display.Controller.gameObject.GetComponent<MonsterAiController>();
            if (null != monsterAiController)
            {
                UnityEngine.Object.Destroy(monsterAiController);
            }

        }
    }
}
