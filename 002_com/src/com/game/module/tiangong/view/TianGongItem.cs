/*
 * One slot in the panel's item grid. Init finds its widgets, including a TrumpContainer whose
 * click reports this item through onSelect. reset redraws from itemVO. While the player is below
 * the config level, it shows a lock with the unlock level; otherwise it shows the name, level and
 * either the inlaid trump or the "can select" label. The selected property drives the highlight
 * sprite, and reset applies it again, so the selection survives a redraw.
 */
using UnityEngine;
using System;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game.consts;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;

namespace com.game.module.tiangong.view
{
    public class TianGongItem:SimpleView
    {
        UISprite suo;
        UILabel lab_jiesuo;
        UILabel lab_canSelect;
        public TrumpContainer trumpItem;
        UILabel lab_level;
        UILabel lab_name;
        public TianGongItemVO itemVO { get; set; }
        public Action<TianGongItem> onSelect;
        UISprite img_select;
        private bool _selected = false;
        public bool selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                // Unity's bool conversion is false for a missing or destroyed sprite, so setting
                // selected before Init only stores the flag.
                if (img_select)
                {
                    NGUITools.SetActive(img_select, _selected);
                }
            }
        }
        protected override void Init()
        {
            suo = FindInChild<UISprite>("suo");
            lab_jiesuo = FindInChild<UILabel>("suo/lab_jiesuo");
            lab_canSelect = FindInChild<UILabel>("lab_canSelect");
            lab_level = FindInChild<UILabel>("lab_level");
            lab_name = FindInChild<UILabel>("lab_name");
            trumpItem = FindChild("fabaoItem").AddComponent<TrumpContainer>().initContainer(0.5f);
            img_select = trumpItem.FindInChild<UISprite>("img_select");
            trumpItem.onClick = onSelectClick;
        }

        void onSelectClick(GameObject go)
        {
            if (onSelect != null)
            {
                onSelect(this);
            }
        }

        /// <summary>
        /// setInfo stores the VO and redraws; the view calls reset alone after it has already
        /// replaced itemVO.
        /// </summary>
        public void setInfo(TianGongItemVO vo)
        {
            itemVO = vo;
            reset();
        }

        public void reset()
        {
            lab_name.text = itemVO.tiangongVO.name;
            lab_level.text = "Lv." + itemVO.pvo.lvl;
            // Uses the same condition as TianGongItemVO.isLock, checked again against the player's
            // current level.
            if (MeVo.instance.Level < itemVO.tiangongVO.lvl)
            {
                NGUITools.SetActive(suo, true);
                NGUITools.SetActive(lab_name,false);
                NGUITools.SetActive(lab_level,false);
                NGUITools.SetActive(lab_canSelect, false);
                // Only the label format differs. For unlock level 45, the Thai build shows "Lv.45"
                // before the word and other builds show "45".
                if (GameConst.IsThai())
                {
                    lab_jiesuo.text = "Lv." + itemVO.tiangongVO.lvl + LanguageManager.GetWord("TianGongItem_200");
                }
                else
                {
                    lab_jiesuo.text = itemVO.tiangongVO.lvl + LanguageManager.GetWord("TianGongItem_200");
                }
            }
            else
            {
                NGUITools.SetActive(suo, false);
                NGUITools.SetActive(lab_name, true);
                NGUITools.SetActive(lab_level, true);
                if(itemVO.trumpVO == null)
                {
                    NGUITools.SetActive(lab_canSelect, true);
                    // 0 is passed when no trump is inlaid, clearing the slot's icon.
                    trumpItem.setTrumpId(0);
                }
                else
                {
                    NGUITools.SetActive(lab_canSelect, false);
                    trumpItem.setTrumpId(itemVO.trumpVO.trumpId);
                }
            }
            // Applied on every redraw so the highlight matches the stored selection.
            NGUITools.SetActive(img_select, _selected);
        }
    }
}
