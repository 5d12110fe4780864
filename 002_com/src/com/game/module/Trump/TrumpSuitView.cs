/*
 * Lists every trump suit from config in a scroll grid and marks the ones passed to OpenView as
 * active. Init copies all SysTrumpSuit entries into sysSuits. Each opening builds the grid rows
 * once and sorts sysSuits so active suits come first. It then fills row i from sysSuits[i] with a
 * colored name, the skill description, the active marker and up to five type icons. Callers must
 * use OpenView(List<SysTrumpSuit>) so activeSuits is set before HandleAfterOpenView reads its
 * Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.utils;

namespace Com.Game.Module.Trump
{
    class TrumpSuitView : com.game.module.test.BaseView<TrumpSuitView>
    {
        private UIScrollView scrollView;
        private UIGrid grid;
        private UnityEngine.GameObject baseGridItemGo;
        private Button btnClose;

        /// <summary>
        /// Guards initGrid so grid rows are created only once for this view instance.
        /// </summary>
        private bool hadInitGrid;

        /// <summary>
        /// Supplied by OpenView; read by the sort and to decide how many leading rows are drawn as
        /// active.
        /// </summary>
        private List<SysTrumpSuit> activeSuits;
        private List<SysTrumpSuit> sysSuits;
        private List<UnityEngine.GameObject> girdItems;

        public override string url
        {
            get
            {
                return "UI/Trump/TrumpSuitView.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.TopUILabyer;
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
            girdItems = new List<UnityEngine.GameObject>();

            this.scrollView = FindInChild<UIScrollView>("window/content/ScrollView");
            this.grid = FindInChild<UIGrid>("window/content/ScrollView/Grid");
            this.baseGridItemGo = FindChild("window/content/ScrollView/Grid/0");
            this.btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (UnityEngine.GameObject go) =>
            {
                CloseView();
            };

            // All suit configs are copied into a list so they can be sorted in place.
            var allSuitDic = BaseDataMgr.instance.GetDicByType<SysTrumpSuit>();
            this.sysSuits = new List<SysTrumpSuit>();
            foreach (SysTrumpSuit vo in allSuitDic.Values)
            {
                this.sysSuits.Add(vo);
            }
            this.hadInitGrid = false;
        }

        protected override void HandleAfterOpenView()
        {
            initGrid();
            // Sorting puts active suits first, which is what lets the i < activeSuits.Count test
            // mark exactly the active rows. This holds only while each entry of activeSuits
            // appears once in sysSuits.
            this.sysSuits.Sort(suitSortFunc);
            for (int i = 0; i < girdItems.Count; i++)
            {
                var gameObject = girdItems[i];
                UILabel name = NGUITools.FindInChild<UILabel>(gameObject, "name");
                UILabel desc = NGUITools.FindInChild<UILabel>(gameObject, "desc");
                UISprite acive = NGUITools.FindInChild<UISprite>(gameObject, "active");
                string colorStr = string.Empty;
                if (i < activeSuits.Count)
                {
                    NGUITools.SetActive(acive, true);
                    colorStr = "[4eff00]";
                }
                else
                {
                    NGUITools.SetActive(acive,false);
                    colorStr = "[757575]";
                }
                name.text = colorStr + this.sysSuits[i].name;
                desc.text = colorStr + BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)this.sysSuits[i].effect_skill).desc;
                string[] iconNames = this.getSuitTypeIconList(this.sysSuits[i]);
                UISprite typeIcon;
                // Only the first five of the six names from getSuitTypeIconList are used; an empty
                // name is assigned where the suit has fewer icons.
                for (int j = 0; j < 5; j++)
                {
                    typeIcon = NGUITools.FindInChild<UISprite>(gameObject, "types/" + j);
                    typeIcon.spriteName = iconNames[j];
                }
            }
        }

        private void initGrid()
        {
            if (!hadInitGrid)
            {
                for (int i = 0; i < sysSuits.Count; i++)
                {
                    // A child already named with the index is reused, so the template named 0
                    // becomes row 0 itself; other rows are cloned from the template.
                    var v = this.grid.FindChild(i.ToString());
                    if (v == null)
                    {
                        v = UnityEngine.Object.Instantiate(baseGridItemGo) as UnityEngine.GameObject;
                    }
                    v.name = i.ToString();
                    v.transform.parent = this.grid.transform;
                    v.transform.localPosition = UnityEngine.Vector3.zero;
                    v.transform.localScale = UnityEngine.Vector3.one;
                    v.SetActive(true);
                    girdItems.Add(v);
                }
                this.grid.Reposition();
                this.hadInitGrid = true;
            }
        }

        private bool activeSuitsContains(uint id)
        {
            // A null list counts as no active suits.
            if (activeSuits == null) return false;
            for (int i = 0; i < activeSuits.Count; i++)
            {
                if (activeSuits[i].unikey == id) return true;
            }
            return false;
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
            this.sysSuits.Clear();
            girdItems.Clear();
        }

        public void OpenView(List<SysTrumpSuit> activeSuits)
        {
            this.activeSuits = activeSuits;
            base.OpenView();
        }

        private string[] getSuitTypeIconList(SysTrumpSuit suit)
        {
            // Six slots, all starting empty; suits whose type is not 1 return them unchanged.
            string[] iconNames = new string[6] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            if (suit.type == 1)
            {
                // contents is read as (type id, count) pairs. For example, [2, 3, 5, 1] fills
                // slots 0 to 2 with the icon for type 2 and slot 3 with the icon for type 5; icons
                // past the sixth slot are dropped.
                int[] typeidAndCount = StringUtils.GetArrayStringToInt(suit.contents);
                int index = 0;
                for (int i = 0; i < typeidAndCount.Length; i += 2)
                {
                    for (int j = 0; j < typeidAndCount[i + 1]; j++)
                    {
                        if (index < iconNames.Length)
                        {
                            iconNames[index] = com.game.Public.UICommon.UIUtils.GetFiveImageName(typeidAndCount[i]);
                            index++;
                        }
                    }
                }
            }
            else
            {
            }
            return iconNames;
        }

        private int suitSortFunc(SysTrumpSuit a, SysTrumpSuit b)
        {
            // Active suits sort ahead of inactive ones, and within each group unikey ascends. The
            // unsigned difference is cast to int: 3 − 5 wraps to 4294967294 and casts to −2. This
            // gives the right sign while keys differ by less than 2^31.
            int aIsActive = this.activeSuitsContains(a.unikey) ? 1 : 0;
            int bIsActive = this.activeSuitsContains(b.unikey) ? 1 : 0;
            if (aIsActive - bIsActive == 0)
            {
                return (int)(a.unikey - b.unikey);
            }
            else
            {
                return bIsActive - aIsActive;
            }
        }
    }
}
