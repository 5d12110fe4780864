/*
 * Holds one battle result and shows it in a popup. A caller fills a BattleResultViewVO with an
 * outcome code, a description, three label/value pairs and optional item rewards, then hands it to
 * OpenViewByVO, which stores it and opens the view. Once open, the view copies the pairs into its
 * labels, picks the title text and colour from the outcome, and clones one reward cell per item.
 * The back button and the countdown child both close it the same way, running the caller's
 * closeCallBack first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.module.test;

public class BattleResultViewVO
{
    public string desc;

    /// <summary>
    /// Outcome code: 1, 2 and 3 each pick a title text and colour when the view opens; any other
    /// value leaves the title as it was.
    /// </summary>
    public int result;
    /// <summary>
    /// new string[]{ label, val }
    /// </summary>
    public List<string[]> valList = new List<string[]>();

    /// <summary>
    /// Each entry's key is passed as the goods id and its val as the shown count; null means no
    /// reward cells are built.
    /// </summary>
    public List<PCustomDataType.PKeyValue> reward ;

    /// <summary>
    /// When false the title label is hidden, whatever result holds.
    /// </summary>
    public bool isShowResult = true;


    public BattleResultViewVO(int result, string desc)
    {
        this.result = result;
        this.desc = desc;
    }

    public void addVal(string label, string val)
    {
        valList.Add(new string[] { label, val });
    }
}

// 结果显示条
public class BattlelResultView : BaseView<BattlelResultView>
{
    public UILabel lab_1;
    public UILabel lab_val1;
    public UILabel lab_2;
    public UILabel lab_val2;
    public UILabel lab_3;
    public UILabel lab_val3;

    public UILabel title;
    public UILabel desc;

    public BattleResultViewVO resultVO;

    public Action closeCallBack = null;

    UIGrid grid;
    GameObject rewardTemp ;
    BattleResultAutoGoCity autoGoCity;

    public enum ResultViewType
    {
        GuildBattle
    }
    public override string url
    {
        get
        {
            return "UI/GuildBattle/BattlelResultView.assetbundle";
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.BattleView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool IsFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    /// <summary>
    /// The template cell is hidden so that only its clones show, and the countdown child calls
    /// OnCloseBtnClick, so timing out and pressing back close the view the same way.
    /// </summary>
    protected override void Init()
    {
        lab_1 = FindInChild<UILabel>("lab_1");
        lab_val1 = FindInChild<UILabel>("lab_val1");
        lab_2 = FindInChild<UILabel>("lab_2");
        lab_val2 = FindInChild<UILabel>("lab_val2");
        lab_3 = FindInChild<UILabel>("lab_3");
        lab_val3 = FindInChild<UILabel>("lab_val3");

        title = FindInChild<UILabel>("title");
        desc = FindInChild<UILabel>("desc");

        grid = FindInChild<UIGrid>("grid") ;
        rewardTemp = FindChild("grid/item");
        rewardTemp.SetActive(false);


        autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));

        autoGoCity.callBack = OnCloseBtnClick ;
      
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        // valList must hold at least three entries; fewer makes this indexing throw, and entries
        // past the third are not shown.
        lab_1.text = resultVO.valList[0][0];
        lab_val1.text = resultVO.valList[0][1];

        lab_2.text = resultVO.valList[1][0];
        lab_val2.text = resultVO.valList[1][1];

        lab_3.text = resultVO.valList[2][0];
        lab_val3.text = resultVO.valList[2][1];

        desc.text = resultVO.desc;

        switch (resultVO.result)
        {
            case 1:
                title.text = LanguageManager.GetWord("PvPDuelResultView_100");
                title.color = Color.yellow;

                break;
            case 2:
                title.text = LanguageManager.GetWord("PvPDuelResultView_200");
                title.color = Color.white;

                break;
            case 3:
                title.text = LanguageManager.GetWord("PvPDuelResultView_300");
                // Orange: red 0xf3/255 ≈ 0.95, green 0x98/255 ≈ 0.60, blue 0.
                title.color = new Color(0xf3 / 255f, 0x98 / 255f, 00);

                break;
            default:
                break;
        }

        NGUITools.SetActive(title, resultVO.isShowResult);


        if (resultVO.reward != null)
        {
            foreach (PCustomDataType.PKeyValue vo in resultVO.reward)
            {            
                GameObject obj = NGUITools.AddChild(grid.gameObject, rewardTemp);
                obj.SetActive(true);

                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();

                itemContainer.setGoods(vo.key, 0, true);
                itemContainer.setItemCount(vo.val, true, false);
                itemContainer.updateGoodsSprite();
                 
            }
        }

        grid.Reposition();
        if (resultVO.reward != null
            && resultVO.reward.Count != 0)
        {
            // Shifts the grid left 45 units per reward after the first: one reward sits at x 0,
            // three sit at x -90.
            grid.transform.localPosition = new Vector3((resultVO.reward.Count - 1) * -45, grid.transform.localPosition.y, 0);
        }
        
    }

    public override void OpenView()
    {
        // Always throws, so the view can only be opened through OpenViewByVO with a result
        // attached.
        throw new Exception(LanguageManager.GetWord("BattlelResultView_100")) ;
    }

    public void OpenViewByVO(BattleResultViewVO vo, Action closeCallBack = null)
    {
        resultVO = vo;
        this.closeCallBack = closeCallBack;
        // resultVO is set before opening because HandleAfterOpenView reads it.
        base.OpenView();
    }

    private void OnCloseBtnClick()
    {
        if (closeCallBack != null)
        {
            closeCallBack();
        }
        CloseView();
    }
}
