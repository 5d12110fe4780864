/*
 * Drives one card of the five-element refine screen. Set fills the wave slider, label and buttons
 * from a trial record and builds the monster preview once; the preview's load callback then
 * parents, scales and tints the model. Enter opens the group panel, and its callback pushes wave
 * info to GuardMode and changes scene to the record's map. Sweep passes through a confirm dialog
 * and a bag check, and may show a diamond alert, before it requests a fast fight. Set needs the
 * widgets that Init finds.
 */
using com.game.data;
using com.game.manager;
using com.game.module.DailyReward;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using PCustomDataType;
using Proto;
using UnityEngine;
using System;
using com.game.consts;

public class FiveRefineItem : MonoBehaviour
{
    public delegate void VoidDelegate(GuildBossItem cti);
    public BaseDisplay display;

    /// <summary>
    /// 五行精炼的序号
    /// </summary>
    public int RefineIndex = 1;
    public PTrialInfo RefineVo { get; set; }

    public bool IsFightMap { get; set; }
    public static int OnCenterIndex { get; set; }
    Camera uiCamera;

    GameObject jisha;
    GameObject modelBg;

    GameObject shade;
    UISlider sldWave;
    UILabel labWave;
    UILabel labInfo;
    Button btnEnter;
    Button btnSweep;

    UISprite sprFive;
    Button btnQuestion;
    GameObject tips;

    /// <summary>
    /// Set after the first Init so that the child lookups and the level layout run once; later
    /// calls only rebind the handlers.
    /// </summary>
    bool isInit = false;

    /// <summary>
    /// 标记物品是否已经展示
    /// </summary>
    public bool IsOpen { get; set; }

    void Start()
    {
        if (!isInit)
        {
            Init();
        }
    }
    public void Init()
    {
        if (!isInit)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
            jisha = NGUITools.FindChild(gameObject, "kill");
            modelBg = NGUITools.FindChild(gameObject, "juesebg");
            shade = NGUITools.FindChild(gameObject, "shade2");
            labWave = NGUITools.FindInChild<UILabel>(gameObject, "sldWave/wave");
            labInfo = NGUITools.FindInChild<UILabel>(gameObject, "info");
            sldWave = NGUITools.FindInChild<UISlider>(gameObject, "sldWave");
            btnEnter = NGUITools.FindInChild<Button>(gameObject, "btn_enter");
            btnSweep = NGUITools.FindInChild<Button>(gameObject, "btn_sd");
            btnQuestion = NGUITools.FindInChild<Button>(gameObject, "pic");
            sprFive = NGUITools.FindInChild<UISprite>(gameObject, "five");
            tips = NGUITools.FindChild(gameObject, "tips");
            tips.SetActive(false);
            // The sweep button shows only from level 50. Below that it is hidden and the enter
            // button moves to x = 0 so it sits alone.
            if (MeVo.instance.Level >= 50)
            {
                btnSweep.SetActive(true);
            }
            else
            {
                btnSweep.SetActive(false);
                btnEnter.transform.localPosition = new Vector3(0, btnEnter.transform.localPosition.y, 0);
            }
        }
        // These lines run on every Init call, so calling Init again resets IsOpen and reassigns
        // the same handlers instead of adding more.
        IsOpen = false;
        isInit = true;
        btnQuestion.onPress = onBtnQuestinPress;

        //绑定按键监听
        btnEnter.onClick = EnterOnClick;
        btnSweep.onClick = SweepOnClick;
    }

    //我要进入
    private void EnterOnClick(GameObject obj)
    {
        Singleton<LingBaoGroupPanel>.Instance.ShowPanel(TRUMP_GROUP_TYPE.Temp, choiceTrumpBack);
    }

    private void choiceTrumpBack(LingBaoGroupVO vo)
    {
        // A wave of 0 is sent as 1, so a fresh record starts at wave 1 of waveSum.
        Singleton<GuardMode>.Instance.UpdateWaveInfo((ushort)(RefineVo.wave == 0 ? 1 : RefineVo.wave), RefineVo.waveSum);
        Singleton<MapMode>.Instance.changeScene(RefineVo.mapid);

    }

    void onBtnQuestinPress(GameObject go, bool state)
    {
       
        // The tip text comes from the map's description, and the tip stays visible only while the
        // button is held, since release passes false.
        if (state)
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(RefineVo.mapid);
            NGUITools.FindInChild<UILabel>(tips, "txt").text = vo.desc;
        }
        tips.SetActive(state);
    }

    public void Set(int id, uint monsterId, PTrialInfo vo)
    {
        RefineIndex = id;
        RefineVo = vo;
        // A null record keeps the new index but leaves every widget and the model untouched.
        if (RefineVo == null)
        {
            return;
        }

        sprFive.spriteName = UIUtils.GetFiveImageName(RefineIndex);

        // Wave 3 of waveSum 10 gives a value of 0.3 and the label 3/10. A wave above waveSum
        // counts as cleared.
        sldWave.value = RefineVo.wave * 1f / RefineVo.waveSum;
        if (RefineVo.wave > RefineVo.waveSum)
        {
            labWave.text = LanguageManager.GetWord("FiveRefineItem_100");
        }
        else
        {
            labWave.text = LanguageManager.GetWord("FiveRefineItem_200") + RefineVo.wave + "/" + RefineVo.waveSum;
        }
        // In the cleared case, for example wave 11 of 10, both buttons and the info label hide and
        // the shade and kill marker show. Otherwise the reverse happens, with sweep still gated on
        // level 50.
        if (RefineVo.waveSum < RefineVo.wave)
        {
            btnEnter.SetActive(false);
            btnSweep.SetActive(false);
            NGUITools.SetActive(labInfo, false);
            shade.SetActive(true);
            jisha.SetActive(true);
        }
        else
        {
            btnEnter.SetActive(true);
            if (MeVo.instance.Level >= 50)
            {
                btnSweep.SetActive(true);
            }
            NGUITools.SetActive(labInfo, true);
            shade.SetActive(false);
            jisha.SetActive(false);
        }

        // The model is built only once per card, and later calls only recolour it: grey when
        // cleared, white otherwise. Loading finishes in LoadMonsterCallback.
        if (display == null)
        {
            MonsterVo monster = new MonsterVo();
            monster.Type = 400;
            monster.monsterId = monsterId;
            monster.Name = "monster";
            monster.CurHp = 100000;
            monster.ModelLoadCallBack = dp => LoadMonsterCallback(dp, monster.MonsterVO.model_radio);
            display = MonsterDisplay.CreateMonster(monster);
            display.GoBase.transform.parent = modelBg.transform;
        }
        else
        {
            if (RefineVo.waveSum < RefineVo.wave)
            {
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
            }
            else
            {
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
            }
        }
    }

    public void Destroy()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }

    void LoadMonsterCallback(BaseDisplay display, int model_radio)
    {
        // 已关闭
        if (!Singleton<FiveRefineView>.Instance.IsOpened)
        {
            display.Dispose();
            this.display = null;
            return;
        }

        display.GoBase.transform.parent = NGUITools.FindChild(gameObject, "modelContainer").transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Viewport"));
        display.GoBase.transform.localPosition = Vector3.zero;
        // The scale is the element's scale times model_radio percent. RefineIndex 2 gives 120, and
        // with model_radio 100 it stays 120. RefineIndex must be 1 to 5 to index the array.
        float scale = Singleton<FiveRefineMode>.Instance.RefineMonsterScales[RefineIndex - 1];
        display.GoBase.transform.localScale = new Vector3(scale, scale, scale) * model_radio * 0.01f;
        display.ChangeDire(3);
        // 清除ai
        MonsterAiController ai = display.Controller.gameObject.GetComponent<MonsterAiController>();
        if (null != ai)
        {
            Destroy(ai);
        }
        // The first Set returns before the model exists, so the tint rule is applied here as well.
        if (RefineVo.waveSum < RefineVo.wave)
        {
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
        }
        else
        {
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
        }
    }

    void Update()
    {
        if (uiCamera == null)
        {
            return;
        }
        // Viewport x runs from 0 to 1, so x is the offset from the screen centre. The model shows
        // only for viewport 0.1 to 0.9; for example, 0.95 gives 0.45 and hides it.
        Vector3 vec = uiCamera.WorldToViewportPoint(transform.position);

        float x = vec.x - 0.5f;
      

        if (display != null && display.GoBase != null)
        {
            display.GoBase.SetActive(x >= -0.4f && x <= 0.4f);
        }
    }

    

    private void SweepOnClick(GameObject go)
    {

        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("FiveRefineItem_300"), string.Empty,
            sweepBefor, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
    }

    private void sweepBefor()
    {
        int haveNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(GoodsConst.SD_GOODS_ID);
        // With fewer than 10 sweep items, the missing ones are priced in diamonds. For example, 7
        // held and a unit price of 2 gives 2 * 3 = 6, and OK on that alert runs sweepFB.
        if (haveNum < 10)
        {
            string goodsName = BaseDataMgr.instance.getGoodsVo(GoodsConst.SD_GOODS_ID).name;
            // The unit price is the first integer parsed from the diam field of price entry 1100.
            int diam = StringUtils.GetStringToInt(BaseDataMgr.instance.GetSysPriceVos(1100).diam)[0];
            int needDiam = diam * (10 - haveNum);
            ConfirmMgr.Instance.ShowCommonAlert2(
                string.Format(LanguageManager.GetWord("FastFightView_700"), goodsName, needDiam), "DAMIN_SD", sweepFB,
                LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }
        else
        {
            sweepFB();
        }
    }

    private void sweepFB()
    {
        // Requests one fast fight on this card's map, then asks the waiting view to open after a
        // delay, passing the sweep button.
        Singleton<CopyPointMode>.Instance.ApplyFastFight(RefineVo.mapid, 1);
        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btnSweep);
    }
}
