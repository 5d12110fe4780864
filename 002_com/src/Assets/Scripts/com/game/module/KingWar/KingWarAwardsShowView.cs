/*
 * Lists King War ranking tiers with their rewards in one of two modes: the local ranking (initial)
 * or the grand final (finals). The caller picks the mode through OpenView(ShowType) before the
 * view opens. Init then calls showView once, which fills the title and the player's own standing,
 * and clones one row per table entry from a hidden template. Each row gets a rank range from the
 * entry before it. The row whose range holds the player's rank is highlighted, and setItemInfo
 * fills each row's label or rank icon and up to three rewards.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;

namespace Assets.Scripts.com.game.module.KingWar
{
class KingWarAwardsShowView : BaseView<KingWarAwardsShowView>
{
    public override string url
    {
        get
        {
            return "UI/KingWar/KingWarAwardsShowView.assetbundle";
        }
    }
    public override global::com.game.module.test.ViewType viewType
    {
        get
        {
            return ViewType.CityView;
        }
    }

    public override global::com.game.module.test.ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    public override void CloseView()
    {
        base.CloseView();
    }

    private UILabel txtTitle;
    private UILabel lab_myRank;
    private UILabel lab_title;

    private UILabel lab_timeDesc;

    private UIGrid itemGrid;

    private GameObject rankItemTemplate;

    public enum ShowType : byte
    {
        initial = 0,//海选
        finals = 1,//晋级赛
    }

    /// <summary>
    /// Read only by showView, which runs from Init, so the value must be set before the view is
    /// built.
    /// </summary>
    private ShowType showType = ShowType.initial;

    protected override void Init()
    {
        this.FindInChild<Button>("btn_close").onClick = (obj) =>
        {
            this.CloseView();
        };

        txtTitle = this.FindInChild<UILabel>("title");

        lab_title = FindInChild<UILabel>("title");
        lab_myRank = FindInChild<UILabel>("lab_myRank");

        lab_timeDesc = FindInChild<UILabel>("lab_timeDesc");

        itemGrid = FindInChild<UIGrid>("panel/grid");
        
        rankItemTemplate = FindChild("panel/grid/rankItem");

        // The template stays hidden; only the clones made in showView are turned on.
        rankItemTemplate.SetActive(false);

        showView();
    }

    /// <summary>
    /// Stores the mode first, so the following OpenView builds the view with it.
    /// </summary>
    public void OpenView(ShowType _showType)
    {
        showType = _showType;
        OpenView();
    }

    void showView()
    {
        bool isFinal = (showType == ShowType.finals);


        // update label
        if (isFinal)
        {
            lab_timeDesc.text = LanguageManager.GetWord("KingWarAwardsShowView_100");// "活动时间:每个分区的赛区前3000名自动晋级";
            txtTitle.text = LanguageManager.GetWord("KingWarAwardsShowView_200");// "总决赛排行榜";
        }
        else
        {
            lab_timeDesc.text = LanguageManager.GetWord("KingWarAwardsShowView_300");// "活动时间:你在本区赛区的排行榜，参加总决赛正赛从晋级总决赛的人中抽选32个人";
            txtTitle.text = LanguageManager.GetWord("KingWarAwardsShowView_400");// "本区排行榜";
        }

        // Both tables are read as plain objects, so later code casts each entry by mode. Rows come
        // in the dictionary's enumeration order, and the range logic below treats neighbouring
        // entries as neighbouring tiers.
        List<object> allRankDataList = isFinal
            ? BaseDataMgr.instance.GetDicByType<SysKingwarFinals>().Values.ToList()
            : BaseDataMgr.instance.GetDicByType<SysKingwarRank>().Values.ToList();

        int myRank = 0;//如果我参加了总决赛 显示我排名几

        if (isFinal)
        {
            myRank = Singleton<KingWarMode>.Instance.FinalsRankInfo.myRank;
            string RankStr = myRank.ToString();
            // Zero or a negative finals rank is shown as the not-ranked word instead of a number.
            if (myRank <= 0)
            {
                RankStr = LanguageManager.GetWord("PVPDuelRankView_100");// "未入榜";
            }
            lab_myRank.text =  LanguageManager.GetWord("PVPDuelRankView_200")+ RankStr;// "我的排名:"
        }
        else
        {
            // In the initial mode, the player's tier id is used as the rank to match, and its
            // SysKingwarRank row gives the tier name.
            myRank = Singleton<KingWarMode>.Instance.MyPrimaryInfo.phase;
            lab_myRank.text = LanguageManager.GetWord("KingWarAwardsShowView_500") + BaseDataMgr.instance.GetDataById<SysKingwarRank>((uint)myRank).name;// "你的当前段位:"
        }


        for (int i = 0; i < allRankDataList.Count; i++)
        {
            object vo = allRankDataList[i];
            object preVo = null;

            bool isSelfRank = false;

            int rank = isFinal ? (vo as SysKingwarFinals).ranking : (vo as SysKingwarRank).rank;

            int preRankMin = 0; //上一个高排名

            int rankMax = rank; //高排名

            int rankMin = rank; //低排名

            if (i > 0)
            {
                preVo = allRankDataList[i - 1];
                preRankMin = isFinal ? (preVo as SysKingwarFinals).ranking : (preVo as SysKingwarRank).rank;
            }

            // An entry covers every rank after the previous entry's rank, up to its own. For
            // example, entries 3 and 10 make the second row cover 4 to 10, so myRank 7 highlights
            // it. The first entry covers only its own rank.
            if (preVo != null && ((rank - preRankMin) > 1))
                rankMin = (preRankMin + 1);

            // A rank value of 0 marks the open-ended last tier. After a previous rank of 3000, it
            // matches myRank 3001 or higher, or myRank 0.
            if (rank == 0)
                isSelfRank = (myRank > preRankMin) || myRank == 0;
            else
            {
                if (myRank >= rankMin && myRank <= rankMax)
                    isSelfRank = true;
                else
                    isSelfRank = false;
            }


            GameObject item = NGUITools.AddChild(itemGrid.gameObject, rankItemTemplate);

            item.SetActive(true);

            setItemInfo(item, vo, isSelfRank);

        }

    }

    /// <summary>
    /// inner sets whether the row's select sprite is shown, marking it as the player's tier.
    /// </summary>
    void setItemInfo(GameObject item, object vo, bool inner)
    {
        int rank = 0;
        string name = string.Empty;
        int[][] award;

        //数据源不一样 自定义解析

        if (vo is SysKingwarFinals)
        {
            SysKingwarFinals v = vo as SysKingwarFinals;
            rank = v.ranking;
            name = v.desc;
            award = v.awards;
        }
        else
        {
            SysKingwarRank v = vo as SysKingwarRank;
            rank = v.rank;
            name = v.name;
            award = v.rank_awards;
        }

        UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
        UILabel nameLabel = NGUITools.FindInChild<UILabel>(item, "label");
        UISprite selectSprite = NGUITools.FindInChild<UISprite>(item, "select");

        NGUITools.SetActive(selectSprite, inner);

        // Only finals entries ranked 1 to 3 swap the text label for a rank sprite. Rank 0 and
        // every initial-mode entry show the name text.
        if (vo is SysKingwarFinals && rank != 0 && rank < 4)
        {//前三
            NGUITools.SetActive(nameLabel, false);
            NGUITools.SetActive(icon, true);
            icon.spriteName = UIUtils.GetRankSpriteName((byte)rank);
        }
        else
        {
            NGUITools.SetActive(nameLabel, true);
            NGUITools.SetActive(icon, false);
            nameLabel.text = name;
        }

        // Each row has exactly three reward slots, btn_item1 to btn_item3. Awards past the third
        // are not shown, and unused slots are hidden. Each award is a pair of goods id and count.
        int model = 3;
        int preRow = model;
        for (int l = 0; l < preRow; l++)
        {
            var t = NGUITools.FindChild(item, "items/btn_item" + (l + 1));
            if (l < award.Length)
            {
                t.SetActive(true);

                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(t).initContainer();
                ic.setGoods((uint)award[l][0], 0, true);
                ic.setItemCount((uint)award[l][1], true, false);
                ic.updateGoodsSprite(); 
            }
            else
            {
                t.SetActive(false);
            }
        }
        // Repositions after hiding slots, so the visible rewards close up the gaps.
        NGUITools.FindInChild<UIGrid>(item, "items").Reposition();
    }


    protected override void HandleAfterOpenView()
    {

    }

    protected override void HandleBeforeCloseView()
    {

    }
    public override void Destroy()
    {

    }
}
}
