/*
 * Builds and refreshes one row of the daily-activity list from a SysDailyActivityVo and a prefab
 * instance. The constructor finds the row's child widgets, wires the join button to
 * ExperienceView, lays out up to two reward icons and fixes the locked state from the player's
 * level. UpdateLiveness copies progress counts from the ExperienceMode singleton into the labels.
 * Update recomputes the open tick, button caption, time label and finished marker. CheckIsOpen is
 * static and maps an activity id to the open flag that the activity's own module exposes.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Boss;
using Com.Game.Module.Exploration;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.Quiz;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System;
using UnityEngine;


 public class ExperienceItem
    {
        public GameObject gou;
        private UILabel timeLab;
        public int id;
        private SysDailyActivityVo vo;
        private bool isNoLvl;
        public GameObject item;
        public Button btnUc;
        private UISprite over;
        private UIWidgetContainer bg;
        public ExperienceItem(SysDailyActivityVo vo, GameObject titem)
        {
            // The row stays hidden while its children are filled and is shown again only at the
            // end of the constructor, so a half-built row is never drawn.
            titem.SetActive(false);
            this.vo = vo;
            id = vo.id;
            item = titem;
            bg =NGUITools.FindInChild<UIWidgetContainer>(titem, "bg");
            Singleton<Com.Game.Module.Tips.TipsManager>.Instance.regiestActivityTips(vo, bg);
            btnUc = NGUITools.FindInChild<Button>(titem, "join");
            btnUc.onClick = (go) =>
            {
                
                // The click passes this whole item, not just the id, so the view can read the
                // item's fields and widgets.
                Singleton<ExperienceView>.Instance.ItemOnClick(this);
            };
            over = NGUITools.FindInChild<UISprite>(titem, "over");
            NGUITools.SetActive(over, false);
            // Relies on item and vo, which are assigned above.
            UpdateLiveness();
            int[] vs = StringUtils.GetStringToInt(vo.rewards);
            // Only two reward slots exist, "item/0" and "item/1". x spaces them 100 units apart
            // around the centre: one reward sits at 0, and two rewards sit at -50 and 50.
            int count = Math.Min(2, vs.Length);
            int x = (count - 1) * -50;
            for(int i = 0; i < 2; i++)
            {
                GameObject g = NGUITools.FindChild(titem, "item/" + i);
                // Slots beyond the reward count are hidden, so an empty rewards list leaves both
                // slots off.
                if(i < vs.Length)
                {
                    ItemContainer c = NGUITools.AddMissingComponent<ItemContainer>(g).initContainer();
                    c.setGoods((uint)vs[i]);
                    c.updateGoodsSprite();
                    Vector3 v = g.transform.localPosition;
                    v.x = x + i * 100;
                    g.transform.localPosition = v;
                    g.SetActive(true);
                }
                else
                {
                    g.SetActive(false);
                }
            }
            gou = NGUITools.FindChild(titem, "gou");
            timeLab = NGUITools.FindInChild<UILabel>(titem, "time");
            // The tick is hidden only when the prefab has one.
            if(gou != null)
            {
                gou.SetActive(false);
            }
            int level = OpenLevelLimitManager.GetOpenLevel(id);
            // isNoLvl is fixed here. Update returns at once for locked rows, so the level text and
            // caption set below stay until the item is rebuilt.
            isNoLvl = MeVo.instance.Level < level;
            NGUITools.SetActive(timeLab, true);
            if (isNoLvl)
            {
                timeLab.text = level + LanguageManager.GetWord("ExperienceItem_100");
                btnUc.label.text = LanguageManager.GetWord("ExperienceItem_200"); ;
            }
            else if(vo.type == 1)
            {
                NGUITools.SetActive(timeLab, false);
            }
            else
            {
                timeLab.text = vo.info;
            }
            titem.SetActive(true);
        }
        public void UpdateLiveness()
        {
            // An activity with no entry in Infos shows zero progress.
            int v0 = 0;
            int v1 = 0;
            if(Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PLiveness l = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                v0 = l.count;
                v1 = l.value;
            }
            NGUITools.FindInChild<UILabel>(item, "title").text = vo.name;
            // When limit is 0 or less, a localized word replaces the count. Otherwise the text
            // reads "count/limit" inside an NGUI colour tag, so 2 of 5 gives "[FED600]2/5[-]". v1
            // follows the same rule with value and max.
            NGUITools.FindInChild<UILabel>(item, "v0").text = vo.times + ": " + (vo.limit > 0 ? string.Format("[FED600]{0}[-]", v0 + "/" + vo.limit) : LanguageManager.GetWord("ExperienceItem_300"));
            NGUITools.FindInChild<UILabel>(item, "v1").text = LanguageManager.GetWord("ExperienceItem_400") + (vo.max > 0 ? string.Format("[FED600]{0}[-]", v1 + "/" + vo.max) : LanguageManager.GetWord("ExperienceItem_500"));
        }
        public void Update()
        {
            if (isNoLvl) return;
            NGUITools.SetActive(over, false);
            // The tick follows CheckIsOpen, and the caption and time label below depend on whether
            // it is showing.
            gou.SetActive(CheckIsOpen(id));
            // An unopened type 2 activity gets the closed caption and shows its time label. For id
            // 74 that label is overwritten with the random-boss time string built by
            // ExperienceMode.BossRandomNextTime.
            if(!gou.activeSelf && vo.type == 2)
            {
                btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
                NGUITools.SetActive(timeLab, true);
                if (vo.id == 74)
                    timeLab.text = Singleton<ExperienceMode>.Instance.NextOpenTime_Random_BOSS;
            }
            else
            {
                btnUc.label.text = LanguageManager.GetWord("ExperienceItem_700"); ;
                NGUITools.SetActive(timeLab, false);

                // For id 62, the hidden time label is reused to show a notice while TeamCopyMode
                // reports IsDoubleTime.
                if(vo.id == 62 && Singleton<Com.Game.Module.TeamCopy.TeamCopyMode>.Instance.IsDoubleTime)
                {
                    timeLab.text = LanguageManager.GetWord("ExperienceItem_800");
                    NGUITools.SetActive(timeLab, true);
                }
            }
            // This check runs last, so a used-up count overrides the caption chosen above. Only an
            // exact match with limit counts: a count of 3 against a limit of 3 shows the over
            // sprite.
            if(Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PLiveness l = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                if(vo.limit > 0 && l.count == vo.limit)
                {
                    NGUITools.SetActive(over, true);
                    btnUc.label.text = LanguageManager.GetWord("ExperienceItem_600");
                }
            }
        }
        public static bool CheckIsOpen(int id)
        {
            // The quiz counts as open while it is either ready or started. Every id not listed
            // here is treated as closed.
            switch (id)
            {
                case (int)Activity_Id.WORLD_BOSS:
                    return Singleton<Com.Game.Module.Boss.BossMode>.Instance.ShowTips;
                case (int)Activity_Id.CHANG_JIN_BANG:
                    return Singleton<QuizMode>.Instance.IsReady || Singleton<QuizMode>.Instance.IsStart;
                case (int)Activity_Id.PVP1V1:
                    return Singleton<Com.Game.Module.PvpDuel.PVPDuelMode>.Instance.ShowTips;
                case (int)Activity_Id.ZHAO_HUAN_SHI:
                    return Singleton<Com.Game.Module.SummonBoss.BossRandomMode>.Instance.ShowTips;
                case (int)Activity_Id.TEAME_COPY:
                    return Singleton<Com.Game.Module.TeamCopy.TeamCopyMode>.Instance.ShowTips;
                case (int)Activity_Id.PVP_LUAN_DOU:
                    return Singleton<com.game.module.PVPLd.PVPLuanDouMode>.Instance.ShowTips;
                case (int)Activity_Id.ZI_FU:
                    return Singleton<Assets.Scripts.com.game.module.ZiFu.ZiFuMode>.Instance.ShowTips;
                case (int)Activity_Id.KING_WAR:
                    return Singleton<Assets.Scripts.com.game.module.KingWar.KingWarMode>.Instance.ShowTips;
                case (int)Activity_Id.STAR_MAZE:
                    return Singleton<com.game.module.StarMaze.StarMazeMode>.Instance.ShowTips;
                default:
                    return false;
            }
        }
    }
