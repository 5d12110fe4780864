/*
 * Shows one page of pet rankings at a time in a list of reused rows, shows the player's own
 * position, and fills the left panel with the chosen entry's pet. SetRank is the entry point and
 * needs Init to have run first, since every step reads widgets that Init caches. A change of
 * ranking type hides all rows and selects the first entry again, while further pages are requested
 * through TopListView and arrive as later SetRank calls. Each row is named with its zero-padded
 * index, and the click handlers parse that name back into an index into RankMsg.info. selectedPos,
 * currentPRank and petDisplay carry the current selection between clicks, model callbacks and the
 * property button.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using com.game.module.effect;
using UnityEngine;
using PCustomDataType;
using Proto;
using com.game.module.test;
using com.game.Public.UICommon;
using Com.Game.Module.Role;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.utils;




namespace Com.Game.Module.TopList
{
    class PetRankView : BaseView<PetRankView>
    {
        private readonly int RankNum = 10;
        /// <summary>
        /// Row objects reused across pages and ranking types, where row i always shows
        /// RankMsg.info[i]. The list only grows and rows are never destroyed.
        /// </summary>
        private List<GameObject> rankInfoList;
        private GameObject self;
        private GameObject selected;
        /// <summary>
        /// Index into RankMsg.info of the highlighted row, which ShowProperty reads.
        /// </summary>
        private int selectedPos;
        private GameObject left;
        private GameObject role;
        private SpinWithMouse spin;
        private GameObject rightObj;
        private GameObject itemMode;
        private GameObject addMore;
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Entry currently shown in the left panel. It is compared by reference, so clicking the
        /// same entry again skips rebuilding the model and icons.
        /// </summary>
        private PRank currentPRank;
        private UILabel name;
        private UILabel vip;
        private UILabel zhanli;
        private UILabel timeLabel;
        /// <summary>
        /// Ranking type of the last SetRank call. A different type triggers a reset of the rows and
        /// the selection.
        /// </summary>
        private ushort type = 0;
        /// <summary>
        /// Becomes true once a non-empty list has been shown, so the scroll view is rewound only
        /// the first time.
        /// </summary>
        private bool init = false;

        private GameObject property;
        private GameObject zizhiTips;
        private RankInfoMsg_20_1 RankMsg;
        /// <summary>
        /// Model currently shown. It is disposed and set to null before another is requested, and
        /// onTrumpModelLoadBack adopts a model only while it is null.
        /// </summary>
        private PetDisplay petDisplay = null;
        private TrumpVo loadingTrumpVo = null;

        /// <summary>
        /// Set when the ranking type changes and cleared once the first row has been selected for
        /// that type.
        /// </summary>
        private bool isNew = false;
        public PetRankView() { }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Caches widgets by path under the view's root. The template row "0" and the add-more
        /// entry "z" are children of the grid itself.
        /// </summary>
        protected override void Init()
        {
            init = false;
            type = 0;

            rankInfoList = new List<GameObject>();
            grid = FindInChild<UIGrid>("right/list/container/oncenter");
            scrollView = FindInChild<UIScrollView>("right/list/container");
            itemMode = FindChild("right/list/container/oncenter/0");
            // The template stays hidden so that only its clones appear. Clones start in the
            // template's inactive state, which is why setSingleRankInfo activates each row at its
            // end.
            itemMode.SetActive(false);
            addMore = FindChild("right/list/container/oncenter/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMore;

            self = FindChild("right/self");
            left = FindChild("left");
            left.SetActive(false);
            selected = FindChild("right/select");
            selected.SetActive(false);
            rightObj = FindChild("right");
            name = FindInChild<UILabel>("left/name");
            vip = FindInChild<UILabel>("left/vipLabel");
            zhanli = FindInChild<UILabel>("left/zl");
            timeLabel = FindInChild<UILabel>("right/Time");
            spin = FindInChild<SpinWithMouse>("left/modelbg");
            zizhiTips = FindChild("property/zizhiTips");
            property = FindChild("property");
            property.SetActive(false);
            FindInChild<Button>("left/btn_show").onClick = ShowProperty;

            GameObject tipstalent = FindChild("tipstalent");
            TrumpSkillTips.Instance.init(tipstalent);
            // The skill tooltip is moved to the TopUI layer so it is drawn by that layer's camera.
            NGUITools.SetLayer(tipstalent, LayerMask.NameToLayer("TopUI"));

        }

        /// <summary>
        /// Builds a TrumpVo from the first pet of the selected entry and fills the property panel
        /// with it. Each call creates a new TrumpPropertyView that is bound to the same property
        /// and zizhiTips objects.
        /// </summary>
        void ShowProperty(GameObject obj)
        {
     
            PTrump pTrump = RankMsg.info[selectedPos].trump[0];
            TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(pTrump);
            SysTrumpVo trumpdVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(pTrump.trumpId);

            TrumpPropertyView trumpPropertyView = new TrumpPropertyView();
            trumpPropertyView.initView(property, zizhiTips);
            trumpPropertyView.SetPetProperty(trumpVo);
            property.SetActive(true);
        }

        void AddMore(GameObject obj)
        {
            Singleton<TopListView>.Instance.AddMore();
        }

        /// <summary>
        /// Clones rows only when the page has more entries than there are rows. For example, with
        /// 10 rows and 20 entries, rows 10 to 19 are cloned and wired. Rows past the entry count
        /// keep whatever state they had.
        /// </summary>
        private void SetRankInfo(ushort type, RankInfoMsg_20_1 msg)
        {
            List<PRank> ranks = msg.info;
            int count = ranks.Count;
            for (int i = 0; i < count; i++)
            {
                if (i >= rankInfoList.Count)
                {
                    rankInfoList.Add(NGUITools.AddChild(grid.gameObject, itemMode));
                    // Index 7 becomes the name "0007", and int.Parse in the click handlers turns
                    // it back into 7.
                    rankInfoList[i].name = string.Format("{0:d4}", i);
                    rankInfoList[i].GetComponent<UIWidgetContainer>().onClick = OnRoleRankInfoClick;
                }
                setSingleRankInfo(rankInfoList[i], ranks[i], i);
            }
            // Lays out the newly added and newly activated rows.
            grid.Reposition();
            setSelfRankInfo(msg);

            // When TopListView holds isKaifuData the time label is cleared. Otherwise it shows the
            // current server time formatted by the localized text.
            if (Singleton<TopListView>.Instance.isKaifuData)
            {
                timeLabel.text = string.Empty;
            }
            else
            {
                timeLabel.text = string.Format(LanguageManager.GetWord("PetRankView_300"), TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp));
            }
        }

        private void setSelfRankInfo(RankInfoMsg_20_1 msg)
        {
            // A pos of 0 means the player is not ranked, which shows the localized out-of-rank
            // text instead of a number.
            if (msg.pos != 0)
            {
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = msg.pos.ToString();
            }
            else
            {
                NGUITools.FindInChild<UILabel>(self, "numvalue").text = LanguageManager.GetWord("TopListVIew.OutRank");
            }
        }

        /// <summary>
        /// Fills one row from the entry's first role and first pet. The owner's name is wrapped in
        /// NGUI underline markup, and its collider is resized to the text so the click area matches
        /// the visible name.
        /// </summary>
        private void setSingleRankInfo(GameObject obj, PRank rank, int index)
        {
            PTrump trump = rank.trump[0];

            SysTrumpVo trumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);

            UILabel name = NGUITools.FindInChild<UILabel>(obj, "name");
            name.text = "[u]" + rank.role[0].name + "[-]";
            name.ResizeCollider();
            name.GetComponent<UIWidgetContainer>().onClick = onNameClick;
            // Uses the pet's own name when it is set, and otherwise the name from the pet table.
            NGUITools.FindInChild<UILabel>(obj, "petName").text = TrumpLogic.GetGradeDes(trump.quality, string.IsNullOrEmpty(trump.name) ? trumpVo.name : trump.name, true);
            NGUITools.FindInChild<UILabel>(obj, "zhanli").text = trump.fightPoint.ToString();
            NGUITools.FindInChild<UILabel>(obj, "lv").text = "Lv." + trump.level.ToString();
            NGUITools.FindInChild<UISprite>(obj, "job").spriteName = UIUtils.GetFiveImageName(trumpVo.title);

            UILabel num = NGUITools.FindInChild<UILabel>(obj, "num");
            UISprite spNum = NGUITools.FindInChild<UISprite>(obj, "background");

            // Indices 0 to 2 get a badge sprite and an effect in place of the number. Any other
            // index shows its number, so index 4 shows "5".
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    // Runs only while the background is hidden and has no children, so each row
                    // loads its badge effect once and later refreshes skip it. For index 1 this
                    // gives the sprite for rank 2 and effect id 30027 - 1 = 30026.
                    if (!spNum.gameObject.activeSelf && spNum.gameObject.gameObject.transform.childCount == 0)
                    {
                        spNum.spriteName = UIUtils.GetRankSpriteName((byte)(index + 1));
                        int id = 30027 - index;
                        string url = UrlUtils.GetUIEffectUrl(id.ToString());
                        AssetManager.Instance.LoadAsset<UnityEngine.GameObject>(url, (obj1) =>
                        {
                            // The asset can arrive after the view has closed. The IsOpened check
                            // keeps the effect from being attached in that case.
                            if (obj1 != null && IsOpened)
                            {
                                CommonEffectControler.DoGameObject(NGUITools.AddChild(spNum.gameObject, obj1), url);
                            }
                        }, null, true, true);
                        NGUITools.SetActive(spNum, true);
                    }
                    NGUITools.SetActive(num, false);
                    break;
                default:
                    num.text = (index + 1).ToString();
                    NGUITools.SetActive(num, true);
                    NGUITools.SetActive(spNum, false);
                    break;
            }

            obj.SetActive(true);
        }


        /// <summary>
        /// The clicked label's parent is the row, whose name is the entry index. The owner's
        /// profile opens by userid and the whole top list closes.
        /// </summary>
        void onNameClick(GameObject go)
        {
            int pos = int.Parse(go.transform.parent.name);
            PRank rank = RankMsg.info[pos];
            Singleton<OtherInfoView>.Instance.OpenView(rank.role[0].userid);
            Singleton<TopListView>.Instance.CloseView();
        }

        /// <summary>
        /// Rewinds the scroll view and hides every row, so rows from the previous ranking type are
        /// not shown next to the new data.
        /// </summary>
        void disableAllRankInfo()
        {
            scrollView.ResetPosition();
            foreach (GameObject go in rankInfoList)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Moves the single highlight object under the clicked row at local zero, so it scrolls
        /// with that row, and then refreshes the left panel.
        /// </summary>
        private void SetSelectedPos(int pos)
        {
            selected.transform.parent = rankInfoList[pos].transform;
            selected.transform.localPosition = Vector3.zero;
            selected.SetActive(true);
            selectedPos = pos;
            SetSelectedRoleInfo(pos);
        }

        void SetSelectedRoleInfo(int pos)
        {

            // When a different entry is selected, the icon, description, name, model, stars,
            // skills and equipment are all rebuilt from that entry's first pet.
            PRank rank = RankMsg.info[pos];
            if (currentPRank != rank)
            {
                PTrump trump = rank.trump[0];
                uint trumpid = trump.trumpId;

                SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpid);


                FindInChild<UISprite>("left/top/icon").spriteName = UIUtils.GetFiveImageName(vo.title);
                FindInChild<UILabel>("left/top/desc").text = vo.type_desc;
                UILabel destext = FindInChild<UILabel>("left/top/name");
                destext.text = TrumpLogic.GetGradeDes(trump.quality, string.IsNullOrEmpty(trump.name) ? vo.name : trump.name,true);


                TrumpVo trumpVo = TrumpLogic.CreateTrumpVo(trump);

                loadTrumpModel(trumpVo);

                // Star objects 1 to 7 are shown up to the pet's star count. A star value of 3
                // shows 1 to 3 and hides 4 to 7.
                for (int i = 1; i <= 7; i++)
                {
                    FindChild("left/top/stars/" + i).SetActive(i <= trump.star);
                }
                showPetSkill(trumpVo);
                showEquip(trump);
            }
            currentPRank = rank;
        }

        /// <summary>
        /// Maps each embedded item by its key (1 to 5) to slot key-1, and skips entries whose val
        /// is 0. For example, key 2 with val 1234 fills slot "2". Empty slots clear their container
        /// and show the Label placeholder.
        /// </summary>
        private void showEquip(PTrump trump)
        {
            uint[] equips = new uint[5];
            for (int i = 0; i < trump.embedItems.Count; i++)
            {
                if (trump.embedItems[i].val > 0)
                {
                    equips[trump.embedItems[i].key - 1] = trump.embedItems[i].val;
                }
            }

            for (int i = 0; i < equips.Length; i++)
            {
                GameObject obj = FindChild("left/zhuanbei/" + (i + 1));
                // AddMissingComponent adds the ItemContainer once per slot and reuses it on later
                // selections.
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
                UILabel label = NGUITools.FindInChild<UILabel>(obj, "Label");
                if (equips[i] > 0)
                {
                    container.setGoods(equips[i], 0u, true);
                    container.updateGoodsSprite();
                    NGUITools.SetActive(label, false);
                }
                else
                {
                    container.Clear();
                    NGUITools.SetActive(label, true);
                }
            }
        }

        /// <summary>
        /// Slot 1 always shows the talent skill. Slots 2 to 4 show normalSkillList entries 0 to 2
        /// when that entry exists and is open, and otherwise an empty icon with the Label shown.
        /// For example, with two open normal skills, slot 4 is empty.
        /// </summary>
        private void showPetSkill(TrumpVo trump)
        {
            List<GameObject> petSkills = new List<GameObject>();

            for (int i = 1; i <= 4; i++)
            {
                petSkills.Add(FindChild("left/jineng/" + i));

                // Assigning onPress replaces the previous handler, so repeated selections do not
                // stack handlers. The closure captures this call's TrumpVo, so the tips follow the
                // current pet.
                FindInChild<Button>("left/jineng/" + i).onPress = (go, value) => {
                    onPetSkillPress(go, value, trump);
                };
            }
           
            UISprite icon;

            List<TrumpNormalSkillVo> normalSkillVo = trump.normalSkillList;

            for (int i = 0; i < petSkills.Count; i++)
            {
                icon = NGUITools.FindInChild<UISprite>(petSkills[i], "icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

                UILabel label = NGUITools.FindInChild<UILabel>(petSkills[i], "Label");

                if (i == 0)
                {
                    SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(trump.talentSkill);
                    icon.spriteName = skillVo.icon.ToString();
                    NGUITools.SetActive(label, false);
                }
                else if (i <= normalSkillVo.Count && normalSkillVo[i - 1].isOpen)
                {
                    icon.spriteName = normalSkillVo[i - 1].skillInfo.icon.ToString();
                    NGUITools.SetActive(label, false);
                }
                else
                {
                    icon.spriteName = string.Empty;
                    NGUITools.SetActive(label, true);
                }
            }
        }


        /// <summary>
        /// Slot names "1" to "4" become value1 0 to 3, where 0 shows the talent tip and 1 to 3 show
        /// normalSkillList[value1 - 1] if it is open. For slot "3", value1 is 2 and the tip sits at
        /// x = -60 + 2*45 = 30. Releasing the press closes the tip.
        /// </summary>
        private void onPetSkillPress(GameObject go, bool value, TrumpVo trumpModelVo)
        {
            if (trumpModelVo == null) return;

            if(value)
            {
                int value1 = int.Parse(go.name) - 1;
                if (value1 >= 1) //普通技能
                {
                    if (value1 <= trumpModelVo.normalSkillList.Count && trumpModelVo.normalSkillList[value1 - 1].isOpen)
                    {
                        TrumpSkillTips.Instance.ShowNormalSkillTips(trumpModelVo.normalSkillList[value1 - 1], -60 + value1 * 45, -100);
                    }
                }
                else
                {
                    TrumpSkillTips.Instance.ShowTalentSkillTips(trumpModelVo, -60 + value1 * 55, -100);
                }
            }
            else
            {
                TrumpSkillTips.Instance.CloseView();
            }
        }
        

        /// <summary>
        /// The old display is disposed and cleared before the request, so the next
        /// ModelLoadCallBack is accepted by onTrumpModelLoadBack.
        /// </summary>
        private void loadTrumpModel(TrumpVo trumpModelVo)
        {
            if(petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }

            loadingTrumpVo = trumpModelVo;
            trumpModelVo.ModelLoadCallBack = onTrumpModelLoadBack;
            PetDisplay.CreatePet(trumpModelVo);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // Only the model of the latest request is adopted and placed, and any other is disposed.
            PetDisplay display = (PetDisplay)go;
            if ((object)display.GetVo() != loadingTrumpVo)
            {
                display.Dispose();
                return;
            }
            if(petDisplay == null)
            {
                petDisplay = (PetDisplay)go;
                setModel();
            }
        }

        /// <summary>
        /// Parents the model under the left panel's model container and turns it to the table's
        /// show_angle. It is scaled uniformly by model_radio times ModelDisplayScale, so 1.5 and
        /// 0.8 give 1.2. The drag spinner rotates the model's first child.
        /// </summary>
        void setModel()
        {
            spin.target = petDisplay.GoBase.transform.GetChild(0);
            spin.speed = 3;
            TrumpVo trumpVo = (TrumpVo)petDisplay.GetVo();
            float scale = TrumpView.ModelDisplayScale(trumpVo.trumpId);
           
            petDisplay.GoBase.transform.parent = FindChild("left/modelContianer").transform;

            petDisplay.GoBase.transform.localPosition = Vector3.zero;
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localEulerAngles.x, trumpVo.SysTrump.show_angle, petDisplay.GoBase.transform.localEulerAngles.z);
            petDisplay.GoBase.transform.localScale = new Vector3(trumpVo.SysTrump.model_radio * scale, trumpVo.SysTrump.model_radio * scale, trumpVo.SysTrump.model_radio * scale);
            // The model is moved to the "Mode" layer, and its collider is disabled so it does not
            // take clicks meant for the panel.
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        void OnRoleRankInfoClick(GameObject obj)
        {
            int pos = int.Parse(obj.name);
            SetSelectedPos(pos);
        }

        /// <summary>
        /// A null message hides the add-more entry, asks TopListView for data and opens the waiting
        /// view. Otherwise the add-more entry is visible while page &lt; pageSum, so page 1 of 3
        /// shows it and page 3 of 3 hides it.
        /// </summary>
        public void SetRank(ushort type, RankInfoMsg_20_1 msg)
        {
            // Switching to a different ranking type clears the rows and marks the next non-empty
            // page to select its first entry.
            if (this.type != type)
            {
                isNew = true;
                disableAllRankInfo();
            }

            this.RankMsg = msg;
            this.type = type;

            if (this.RankMsg == null)
            {
                addMore.SetActive(false);
                Singleton<TopListView>.Instance.AddMore();
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            }
            else
            {
                addMore.SetActive(RankMsg.page < RankMsg.pageSum);

                Singleton<TopListView>.Instance.noneObj.SetActive(false);

                spin.gameObject.SetActive(true);
                left.SetActive(true);
                rightObj.SetActive(true);
                SetRankInfo(type, RankMsg);
                // An empty list hides the model, both panels and the highlight, and shows
                // TopListView's noneObj placeholder instead.
                if (RankMsg.info.Count > 0)
                {
                    if (isNew)
                    {
                        SetSelectedPos(0);
                        isNew = false;
                    }
                    if (!init)
                    {
                        init = true;
                        scrollView.ResetPosition();
                    }

                }
                else
                {
                    spin.gameObject.SetActive(false);
                    left.SetActive(false);
                    rightObj.SetActive(false);
                    selected.SetActive(false);
                    Singleton<TopListView>.Instance.noneObj.SetActive(true);
                }
            }
        }
    }
}
