/*
 * Builds one entry of a guild boss carousel and shows it in one of three states by comparing the
 * boss's map with GuildBossMode.MapId. When the maps match and the mode is open, it shows the
 * fight panel with HP, head count and entries left. When the mode's map is higher, it shows
 * "jisha". Otherwise it shows the open panel, with the button enabled only for the current map. A
 * monster preview model is created once under "juesebg" and tinted white or gray. Update hides the
 * model near the screen edges and keeps past bosses in the "die" animation. Init must run before
 * Set, because Set uses the child references that Init finds.
 */
using System;
using com.game.data;
using com.game.Public.Confirm;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.manager;
using com.game.module.map;
using com.game.sound;
using com.game.module.test;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using com.u3d.bases.controller;
using com.game.utils;
using com.game.module.fight.vo;
using Proto;

public class GuildBossItem : MonoBehaviour
{
    public delegate void VoidDelegate(GuildBossItem cti);

    public BaseDisplay display;

    /// <summary>
    /// UI camera taken from MapControl in Init; Update does nothing until it is set.
    /// </summary>
    UnityEngine.Camera uiCamera;

    GameObject jisha;
    GameObject enter;
    GameObject open;
    GameObject modelBg;
    GameObject shade;

    UILabel labName;
    UISlider sldHp;
    UILabel labHp;
    UILabel fightNum;
    UILabel fightTime;
    Button btnEnter;

    UILabel labCond;
    Button btnOpen;
    GameObject lockObj;

    bool isInit;
    public bool IsOpen { get; set; }

    public com.game.data.SysGuildBossVo GuildBossVo { get; set; }

    public bool IsFightMap { get; set; }

    public static int OnCenterIndex { get; set; }

    void Start()
    {
        if (!isInit)
        {
            Init();
        }
    }

    /// <summary>
    /// Child lookups are guarded by isInit, but IsOpen is reset to false and both click handlers
    /// are reassigned on every call. A second Init therefore clears the open state until Set runs
    /// again.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
            //Image
            jisha = NGUITools.FindChild(gameObject, "jisha");
            enter = NGUITools.FindChild(gameObject, "enter");
            open = NGUITools.FindChild(gameObject, "open");
            modelBg = NGUITools.FindChild(gameObject, "juesebg");
            shade = NGUITools.FindChild(gameObject, "shade");

            //Text
            labName = NGUITools.FindInChild<UILabel>(gameObject, "name");

            labHp = NGUITools.FindInChild<UILabel>(gameObject, "enter/sldHp/value");
            sldHp = NGUITools.FindInChild<UISlider>(gameObject, "enter/sldHp");
            fightNum = NGUITools.FindInChild<UILabel>(gameObject, "enter/num");
            fightTime = NGUITools.FindInChild<UILabel>(gameObject, "enter/time");
            btnEnter = NGUITools.FindInChild<Button>(gameObject, "enter/btn_enter");

            btnOpen = NGUITools.FindInChild<Button>(gameObject, "open/btn_open");
            lockObj = NGUITools.FindChild(gameObject, "open/bg");
            labCond = NGUITools.FindInChild<UILabel>(gameObject, "open/condition");

        }
        IsOpen = false;
        isInit = true;
        btnOpen.onClick = OpenOnClick;
        btnEnter.onClick = EnterOnClick;
    }

    /// <summary>
    /// Asks the server to open this boss, using the table id narrowed to a byte as the sequence id.
    /// </summary>
    void OpenOnClick(GameObject obj)
    {
        Singleton<GuildBossControl>.Instance.GuildBossOpen((byte)GuildBossVo.id);
    }

    /// <summary>
    /// Hands this item to the enter popup, which reads GuildBossVo from it to build its contents.
    /// </summary>
    void EnterOnClick(GameObject obj)
    {
        Singleton<GuildBossEnterView>.Instance.ShowItem(this);
    }

    public void Set(com.game.data.SysGuildBossVo vo)
    {
        GuildBossVo = vo;

        // Example with MapId 3: vo.map 3 with the mode open gives the enter panel; vo.map 2 gives
        // "jisha"; vo.map 3 with the mode closed, or vo.map 4, gives the open panel.
        if (Singleton<GuildBossMode>.Instance.MapId == vo.map && Singleton<GuildBossMode>.Instance.IsOpen)
        {
            // Without boss info for the current sequence the method returns here, so the name
            // label and model are not set up on this call.
            if (!Singleton<GuildBossMode>.Instance.bossInfos.ContainsKey(Singleton<GuildBossMode>.Instance.bossSeq))
                return;

            GuildBossInfoMsg_31_27 bossInfo = Singleton<GuildBossMode>.Instance.bossInfos[Singleton<GuildBossMode>.Instance.bossSeq];

            IsFightMap = true;
            IsOpen = true;
            jisha.SetActive(false);
            enter.SetActive(true);
            open.SetActive(false);
            shade.SetActive(false);

            // HP ratio as a float, for example 2500 of 10000 gives 0.25; the label truncates, so
            // 3333 of 10000 shows "33%".
            sldHp.value = (bossInfo.bossHp * 1f / bossInfo.bossHpFull);
            labHp.text = (int)(bossInfo.bossHp * 100f / bossInfo.bossHpFull) + "%";

            fightNum.text = LanguageManager.GetWord("GuildBossItem_100") + bossInfo.peopleNum + "/" + bossInfo.roomFull;
            // Shows remaining entries over the total, for example totalEnterTimes 3 and enterTimes
            // 1 gives "2/3".
            fightTime.text = LanguageManager.GetWord("GuildBossItem_200") + (bossInfo.totalEnterTimes - bossInfo.enterTimes) + "/" + bossInfo.totalEnterTimes;
        }
        else if (Singleton<GuildBossMode>.Instance.MapId > vo.map)
        {
            IsOpen = true;
            jisha.SetActive(true);
            enter.SetActive(false);
            open.SetActive(false);
            shade.SetActive(false);
        }
        else
        {
            jisha.SetActive(false);
            enter.SetActive(false);
            open.SetActive(true);
            shade.SetActive(true);

            // In this branch IsOpen keeps its earlier value; the condition text wraps the boss's
            // active_value between two localized words.
            labCond.text = LanguageManager.GetWord("GuildBossItem_300") + GuildBossVo.active_value + LanguageManager.GetWord("GuildBossItem_400");
            bool canPermission = Singleton<GuildMode>.Instance.CheckPermission();
            // Players without guild permission see the lock background instead of the open button.
            lockObj.SetActive(!canPermission);
            btnOpen.SetActive(canPermission);

            // Only the boss on the mode's current map can be opened; later bosses get a gray,
            // disabled button.
            bool enabled = Singleton<GuildBossMode>.Instance.MapId == vo.map;

            btnOpen.label.color = enabled ? Color.white : Color.gray;
            NGUITools.SetButtonEnabled(btnOpen, enabled);

        }
        SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)vo.map);
        labName.text = map.name.ToString();

        // The model is created only once per item; later calls only retint it, since the load
        // callback applies the first tint.
        if (display == null)
        {
            MonsterVo monVo = new MonsterVo();
            monVo.Type = 400;
            monVo.monsterId = Convert.ToUInt32(vo.boss);
            monVo.Name = "monster";
            monVo.CurHp = 100000u;
            // Captures monVo so the callback can read model_radio from its MonsterVO once the
            // model reports loaded.
            monVo.ModelLoadCallBack = (BaseDisplay dp) =>
            {
                LoadMonsterCallback(dp, monVo.MonsterVO.model_radio);
            };
            display = MonsterDisplay.CreateMonster(monVo);
            display.GoBase.transform.parent = modelBg.transform;

        }
        else
        {
            if (IsFightMap && IsOpen)
            {
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
            }
            else
            {
                ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
            }
        }
    }

    /// <summary>
    /// Disposes the preview and clears the field, so the next Set builds a fresh model.
    /// </summary>
    public void Destroy()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }

    private void LoadMonsterCallback(BaseDisplay display, int model_radio)
    {
        // If the boss view has closed by the time the model loads, the model is disposed instead
        // of being attached.
        if (!Singleton<GuildBossView>.Instance.IsOpened)
        {
            display.Dispose();
            return;
        }

        display.GoBase.transform.parent = modelBg.transform;
        NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        display.GoBase.transform.localPosition = new Vector3(0, 0, 0);
        if (GuildBossVo.id == 1)
        {
            // Scale is 60 × model_radio / 100, for example model_radio 100 gives 60; boss id 1
            // gets an extra ×1.33, giving 79.8.
            display.GoBase.transform.localScale = new Vector3(60, 60, 60) * model_radio * 0.01f * 1.33f;
        }
        else
        {
            display.GoBase.transform.localScale = new Vector3(60, 60, 60) * model_radio * 0.01f;
        }

        display.ChangeDire(3);
        // Removes any MonsterAiController so the preview is not driven by monster AI.
        MonsterAiController monsterAiController = display.Controller.gameObject.GetComponent<MonsterAiController>();
        if (null != monsterAiController)
        {
            UnityEngine.Object.Destroy(monsterAiController);
        }
        if (IsFightMap && IsOpen)
        {
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.white);
        }
        else
        {
            ModelEffectManager.ShowSpriteColorEffect(display.GoCloth, Color.gray);
        }
    }
    void Update()
    {
        if (uiCamera == null)
            return;
        Vector3 ls = uiCamera.WorldToViewportPoint(transform.position);
        // Horizontal offset from the viewport centre; the model shows only for s in [-0.3, 0.4],
        // that is viewport x from 0.2 to 0.9. For example, x 0.95 gives s 0.45 and hides it.
        float s = ls.x-0.5f;

        // Sampled before this frame's toggle, so a change in activity can be detected below.
        bool isActiveSelf = display != null && display.GoBase != null && display.GoBase.activeInHierarchy;
        // While the enter popup is open, visibility is left alone so that the popup's hiding of
        // the models stays in effect.
        if (display != null && display.GoBase != null && !Singleton<GuildBossEnterView>.Instance.IsOpened)
        {
            display.GoBase.SetActive((s >= -0.3f && s <= 0.4f));
        }

        if (display != null && GuildBossVo != null && Singleton<GuildBossMode>.Instance.MapId > GuildBossVo.map)
        {
            if (display.Controller != null && display.Controller.ACTControler != null && display.Controller.ACTControler.gameObject.activeSelf)
            {
                // For bosses behind the current map, "die" is forced whenever the state is not 11
                // or the model's activity just changed, so a re-shown model returns to that
                // animation.
                if (display.Controller.ACTControler.State != 11 || (isActiveSelf != display.GoBase.activeSelf))
                {
                    display.Controller.ACTControler.SetImmediately("die");
                }
            }
        }
    }
}
