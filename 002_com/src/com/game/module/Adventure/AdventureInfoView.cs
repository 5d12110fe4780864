/*
 * A popup describing one adventure stage's opponent: level, name, stage position out of 15, guild,
 * job head icon, and up to four trump slots with star counts. Init must run first, because it
 * finds the widgets and fills the four-slot trumps array that the PAdventureInfo setter writes
 * into. AdventureMainView sets CurIndex, then PAdventureInfo, then opens the view. After opening,
 * a tip is registered on each filled trump slot. The start button opens the trump group panel, and
 * choosing a group sends the adventure request and closes the popup.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Adventure
{
    public class AdventureInfoView : BaseView<AdventureInfoView>
    {
        /// <summary>
        /// Visible for status 2 and hidden for status 3. Other statuses keep whatever visibility it
        /// had before.
        /// </summary>
        public Button _btn_ks;

        private UISprite _head;
        private UILabel _guildName;
        private UILabel _name;
        private PAdventureInfo _PAdventureInfo;
        private UISprite[] trumps;
        private UIAtlas propAtlas;
        public AdventureInfoView()
        {
          
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Setting the info redraws every widget immediately, so CurIndex must already be set. For
        /// example, level 30 and index 4 give "LV.30" + name + "  (4/15)", with no space before the
        /// name.
        /// </summary>
        public PAdventureInfo PAdventureInfo
        {
            get { return _PAdventureInfo; }
            set
            {
                _PAdventureInfo = value;
                _name.text = "LV." + _PAdventureInfo.level + _PAdventureInfo.name + "  (" + this.CurIndex + "/15)";
                // An empty or null guild name is replaced by a localized placeholder word.
                _guildName.text = LanguageManager.GetWord("AdventureInfoView_100") + (string.IsNullOrEmpty(_PAdventureInfo.guildName) == true ? LanguageManager.GetWord("AdventureInfoView_200") : _PAdventureInfo.guildName);
                if (_PAdventureInfo.status == 2)
                {
                    _btn_ks.gameObject.SetActive(true);
                }
                else if(_PAdventureInfo.status == 3)
                {
                    _btn_ks.gameObject.SetActive(false);
                }
                // The head sprite name is the job number followed by "1"; for example, job 2 gives
                // "21".
                _head.spriteName = _PAdventureInfo.job + "1";
                // All four slots are hidden first, so icons from the previously shown opponent do
                // not remain.
                for (int i = 0; i < trumps.Length; i++)
                {
                    NGUITools.SetActive(trumps[i].gameObject, false);
                }
                for (int i = 0; i < trumps.Length; i++)
                {
                    if (_PAdventureInfo.trumps.Count > i)
                    {
                        PTrumpSetSnapshot trumpSnap = _PAdventureInfo.trumps[i];
                        // The slot comes from GetGroupIndex of the snapshot's group and set, not
                        // from i. The loop variable only limits how many snapshots are read, at
                        // most four.
                        int index = LingBaoGroupMode.GetGroupIndex(trumpSnap.group, trumpSnap.set);
                        UISprite trump = trumps[index];

                        // Only the first trump in a snapshot's list sets the icon and stars. A
                        // snapshot with a null or empty list leaves its slot hidden.
                        if (trumpSnap.list != null && trumpSnap.list.Count > 0)
                        {
							NGUITools.SetActive(trump, true);
                            SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpSnap.list[0].trumpId);

                            trump.spriteName = vo.icon.ToString();
                            trump.MakePixelPerfect();
                            setStars(trump.gameObject, trumpSnap.list[0].star);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers tips with the same group and set to slot mapping as the setter, so it relies
        /// on PAdventureInfo having been set before opening.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            for ( int i = 0; i < trumps.Length; i++)
            {
                if ( i < _PAdventureInfo.trumps.Count)
                {
                    PTrumpSetSnapshot trumpSnap = _PAdventureInfo.trumps[i];
                    if (trumpSnap.list != null && trumpSnap.list.Count > 0)
                    {
                        int index = LingBaoGroupMode.GetGroupIndex(trumpSnap.group, trumpSnap.set);
                        Singleton<TipsManager>.Instance.regisetTipsByTrump(trumpSnap, trumps[index].GetComponent<UIWidgetContainer>(), PopupRule.A_AutoRule);
                    }

                }
            }
        }

        /// <summary>
        /// Turns on the first star children of the seven under "stars". For example, star 3 shows
        /// stars 1 to 3, and any value above 7 shows all seven.
        /// </summary>
        private void setStars(GameObject go, uint star)
        {
            go.SetActive(true);
            List<GameObject> li = new List<GameObject>();

            li.Add(NGUITools.FindChild(go, "stars/1"));
            li.Add(NGUITools.FindChild(go, "stars/2"));
            li.Add(NGUITools.FindChild(go, "stars/3"));
            li.Add(NGUITools.FindChild(go, "stars/4"));
            li.Add(NGUITools.FindChild(go, "stars/5"));
            li.Add(NGUITools.FindChild(go, "stars/6"));
            li.Add(NGUITools.FindChild(go, "stars/7"));

            for (int i = 0; i < li.Count; i++)
            {
                li[i].SetActive(i < star);
            }
        }

        public int CurIndex { set; get; }

        public void Init()
        {
            _name = FindInChild<UILabel>("name");
            _guildName = FindInChild<UILabel>("gonghui");
            _head = FindInChild<UISprite>("head");
            _btn_ks = FindInChild<Button>("btn_ks");
            _btn_ks.onClick = OpenFire;
            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            // The array is sized to four before LoadPropIconAtlasCallBack fills it from kuang1 to
            // kuang4.
            trumps = new UISprite[4];
             LoadPropIconAtlasCallBack(Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon"));
        }

        public override void Destroy()
        {
            base.Destroy();
            _name = null;
            _guildName = null;
            _head = null;
            _btn_ks = null;
            trumps = null;
        }

        /// <summary>
        /// Assigns the common icon atlas to the head and to each slot sprite found at
        /// "kuangN/Sprite".
        /// </summary>
        private void LoadPropIconAtlasCallBack(UIAtlas atlas)
        {
            _head.atlas = atlas;
            this.propAtlas = atlas;
            for (int i = 0; i < trumps.Length; i++)
            {
                trumps[i] = this.FindInChild<UISprite>("kuang"+(i+1)+"/Sprite");
                trumps[i].atlas = atlas;
            }
        }
        private void OpenFire(GameObject obj)
        {
            // A click before any info has been set does nothing.
            if (_PAdventureInfo == null)
            {
                return;
            }
            Singleton<LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG, choiceTrumpBack);
        }
        private void choiceTrumpBack(LingBaoGroupVO vo)
        {
            // Runs after a trump group is chosen in the panel. It sends the stage's adventureId as
            // an int, then closes the popup.
            Singleton<AdventureMode>.Instance.ApplyAdventureDo((int)_PAdventureInfo.adventureId);
            CloseView();
        }
    }
}
