/*
 * Shows floating attribute-gain text and an animated fight-point change counter for the local
 * player. Start snapshots the player's stats, and each UpdateMeAttribute call compares the current
 * stats with that snapshot, queues a message for every positive change, passes the fight-point
 * change to ShowZhanLi, then takes a new snapshot. Queuing a message or starting the counter opens
 * the view. Update then spawns one queued label every half second from a reusable pool, drifts and
 * fades active labels, and rolls the counter toward its target. Update closes the view on any
 * frame where none of this work happens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.Public.Hud;
using com.game.module.test;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using UnityEngine;
using vo = com.game.vo;

public class AttributeTipsView : BaseView<AttributeTipsView>
{
    public enum AttributType
    {
        HP,                         //生命
        ATT,                         //攻击
        DEF,                         //防御
        HIT,                         //命中
        DODGE,                       //闪避
        CRIT,                        //暴击
        FLEX,                        //柔韧

        ATT_GOLD,                    //金攻击
        ATT_WOOD,                    //木攻击
        ATT_WATER,                   //水攻击
        ATT_FIRE,                    //火攻击
        ATT_EARTH,                   //土攻击

        DEF_GOLD,                    //金防御
        DEF_WOOD,                    //木防御
        DEF_WATER,                   //水防御
        DEF_FIRE,                    //火防御
        DEF_EARTH,                   //土防御
    }

    /// <summary>
    /// One pending tip: its final label text, its local position under this view, and its colour;
    /// built by ShowAttributeTips and consumed once by Update.
    /// </summary>
    private class AttributMsg
    {
        public string msg;
        public Vector2 point;
        public Color color;
    }

    private GameObject attLabel;
    /// <summary>
    /// Untyped queue of AttributMsg items waiting to be shown, so Update casts each item back with
    /// as.
    /// </summary>
    private Queue msgQueue = new Queue();
    /// <summary>
    /// Pool of label objects, seeded with the template label in Init; an entry that is inactive in
    /// the hierarchy is free for reuse.
    /// </summary>
    private List<GameObject> msgObjs = new List<GameObject>();
    /// <summary>
    /// Local position used when a caller gives no point.
    /// </summary>
    private Vector2 defPoint = new Vector2(0, -100);

    private UILabel zhanli;
    private uint curZhanLi;
    /// <summary>
    /// Size of the fight-point change, always non-negative; its direction is kept in isAddZl.
    /// </summary>
    private long addZl;
    /// <summary>
    /// Value currently shown by the rolling counter; it moves toward addZl one digit step at a
    /// time.
    /// </summary>
    private long tempAddZl;
    private bool showZl;
    private bool isAddZl;

    public override string url
    {
        get { return "UI/Tips/AttributeTips/AttributeTipsView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    /// <summary>
    /// Records newZl as the baseline even when nothing is shown, so the next comparison starts from
    /// it.
    /// </summary>
    private void ShowZhanLi(uint curZl, uint newZl)
    {
        curZhanLi = newZl;
        if (curZl == newZl || zhanli == null) return;
        isAddZl = newZl > curZl;
        // Both values are widened to long before subtracting so a drop does not wrap as uint; 1000
        // to 940 gives 60.
        addZl = Math.Abs((long)newZl - (long)curZl);
        tempAddZl = 0;
        showZl = true;
        NGUITools.SetActive(zhanli, true);
        zhanli.alpha = 1;
        // Position and alpha are reset because the previous fade moved the label up and hid it.
        zhanli.transform.localPosition = new Vector3(24, -130, 0);
        if (!IsOpened) OpenView();
    }

    public void ShowAttributeTips(AttributType type, int value)
    {
        ShowAttributeTips(type, value, defPoint);
    }

    public void ShowAttributeTips(AttributType type, int value, Vector2 point)
    {
        // Zero and negative changes are dropped here, so only gains produce a tip.
        if (value <= 0) return;
        String tipsType = null;
        switch (type)
        {
            case AttributType.HP:
                tipsType = LanguageManager.GetWord("AttributeTipsView_100");
                break;
            case AttributType.ATT:
                tipsType = LanguageManager.GetWord("AttributeTipsView_200"); ;
                // On these two map types an attack gain appears as head info above the player
                // instead of joining the queue, and no "+" is added.
                if (AppMap.Instance.mapParser.IsLuanDou || AppMap.Instance.mapParser.IsKingWarFinals)
                {
                    MeDisplay me = AppMap.Instance.me;
                    BaseControler ctrl = me.Controller;
                    Vector3 pos = ctrl.transform.position;
                    // Raises the point by the collider height so the text starts at the top of the
                    // character's box.
                    pos.y = pos.y + ctrl.GetMeByType<ActionDisplay>().BoxCollider.size.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(tipsType + value, ColorConst.FIGHT_SHENGMING, pos, 4, HeadInfoItemType.TypeBuffAddAtk, 2.0f, 36);

                    return;
                }
                break;
            case AttributType.DEF:
                tipsType = LanguageManager.GetWord("AttributeTipsView_300"); ;
                break;
            case AttributType.HIT:
                tipsType = LanguageManager.GetWord("AttributeTipsView_400"); ;
                break;
            case AttributType.DODGE:
                tipsType = LanguageManager.GetWord("AttributeTipsView_500"); ;
                break;
            case AttributType.CRIT:
                tipsType = LanguageManager.GetWord("AttributeTipsView_600"); ;
                break;
            case AttributType.FLEX:
                tipsType = LanguageManager.GetWord("AttributeTipsView_700"); ;
                break;
            case AttributType.ATT_GOLD:
                tipsType = LanguageManager.GetWord("AttributeTipsView_800"); ;
                break;
            case AttributType.ATT_WOOD:
                tipsType = LanguageManager.GetWord("AttributeTipsView_900"); ;
                break;
            case AttributType.ATT_WATER:
                tipsType = LanguageManager.GetWord("AttributeTipsView_1000"); ;
                break;
            case AttributType.ATT_FIRE:
                tipsType = LanguageManager.GetWord("AttributeTipsView_1100"); ;
                break;
            case AttributType.ATT_EARTH:
                tipsType = LanguageManager.GetWord("AttributeTipsView_1200"); ;
                break;
            case AttributType.DEF_GOLD:
                tipsType = LanguageManager.GetWord("AttributeTipsView_1300"); ;
                break;
            case AttributType.DEF_WOOD:
                tipsType = LanguageManager.GetWord("AttributeTipsView_1400"); ;
                break;
            case AttributType.DEF_WATER:
                tipsType = LanguageManager.GetWord("AttributeTipsView_1500"); ;
                break;
            case AttributType.DEF_FIRE:
                tipsType = LanguageManager.GetWord("AttributeTipsView_1600"); ;
                break;
            case AttributType.DEF_EARTH:
                tipsType = LanguageManager.GetWord("AttributeTipsView_1700"); ;
                break;
            default:
                return;
        }
        AttributMsg msg = new AttributMsg();
        if (value < 0)
        {
            tipsType = tipsType + value;
            msg.color = Color.red;
        }
        else
        {
            // A gain of 50 becomes the localized name followed by "+50", shown in green.
            tipsType = tipsType + "+" + value;
            msg.color = ColorConst.GREEN_COLOR;
        }
        msg.msg = tipsType;
        msg.point = point;
        msgQueue.Enqueue(msg);
        // Opening the view lets Update drain the queue.
        if (!IsOpened) OpenView();
    }

    protected override void Init()
    {
        attLabel = FindChild("Label");
        zhanli = FindInChild<UILabel>("zhanli");
        // The counter label stays hidden until ShowZhanLi has a change to show.
        NGUITools.SetActive(zhanli, false);
        attLabel.SetActive(false);
        // The template itself is the first pooled label, so the first tip reuses it without
        // cloning.
        msgObjs.Add(attLabel);
    }

    private bool isStart;
    /// <summary>
    /// Takes the baseline that later UpdateMeAttribute calls compare against; until this runs,
    /// isStart keeps those calls from doing anything.
    /// </summary>
    public void Start()
    {
        isStart = true;
        setValue();
        curZhanLi = vo.MeVo.instance.FightPoint;
    }

    public void Stop()
    {
        isStart = false;
    }

    /// <summary>
    /// The fields from here down are the last snapshot of the player's stats, filled by setValue.
    /// </summary>
    private uint Hp;

    private uint Att;

    private uint Def;

    private uint Hit;

    private uint Dodge;

    private uint Crit;

    private uint Flex;

    private uint HurtRe;

    private uint AttGold;

    private uint AttWood;

    private uint AttWater;

    private uint AttFire;

    private uint AttEarth;

    private uint DefGold;

    private uint DefWood;

    private uint DefWater;

    private uint DefFire;

    private uint DefEarth;

    private void setValue()
    {
        Hp = vo.MeVo.instance.Hp;
        Att = vo.MeVo.instance.Att;
        Def = vo.MeVo.instance.Def;
        Hit = vo.MeVo.instance.Hit;
        Dodge = (uint)vo.MeVo.instance.Dodge;
        Crit = vo.MeVo.instance.Crit;
        Flex = vo.MeVo.instance.Flex;
        HurtRe = vo.MeVo.instance.HurtRe;
        AttGold = vo.MeVo.instance.AttGold;
        AttWood = vo.MeVo.instance.AttWood;
        AttWater = vo.MeVo.instance.AttWater;
        AttFire = vo.MeVo.instance.AttFire;
        AttEarth = vo.MeVo.instance.AttEarth;
        DefGold = vo.MeVo.instance.DefGold;
        DefWood = vo.MeVo.instance.DefWood;
        DefWater = vo.MeVo.instance.DefWater;
        DefFire = vo.MeVo.instance.DefFire;
        DefEarth = vo.MeVo.instance.DefEarth;
    }

    /// <summary>
    /// Each stat's change since the last snapshot is sent to ShowAttributeTips in the order below,
    /// which is also the order the tips appear.
    /// </summary>
    public void UpdateMeAttribute()
    {
        if (!isStart) return;

        ShowZhanLi(curZhanLi, vo.MeVo.instance.FightPoint);

        // The stats are uint, so a drop wraps in the subtraction; in the default unchecked context
        // the int cast turns it back into a negative number, and a drop from 100 to 90 gives -10,
        // which ShowAttributeTips ignores.
        ShowAttributeTips(AttributType.HP, (int)(vo.MeVo.instance.Hp - Hp));
        ShowAttributeTips(AttributType.HIT, (int)(vo.MeVo.instance.Hit - Hit));
        ShowAttributeTips(AttributType.FLEX, (int)(vo.MeVo.instance.Flex - Flex));
        ShowAttributeTips(AttributType.DODGE, vo.MeVo.instance.Dodge - (int)Dodge);

        ShowAttributeTips(AttributType.DEF_WOOD, (int)(vo.MeVo.instance.DefWood - DefWood));
        ShowAttributeTips(AttributType.DEF_WATER, (int)(vo.MeVo.instance.DefWater - DefWater));
        ShowAttributeTips(AttributType.DEF_GOLD, (int)(vo.MeVo.instance.DefGold - DefGold));
        ShowAttributeTips(AttributType.DEF_FIRE, (int)(vo.MeVo.instance.DefFire - DefFire));
        ShowAttributeTips(AttributType.DEF_EARTH, (int)(vo.MeVo.instance.DefEarth - DefEarth));

        ShowAttributeTips(AttributType.DEF, (int)(vo.MeVo.instance.Def - Def));
        ShowAttributeTips(AttributType.CRIT, (int)(vo.MeVo.instance.Crit - Crit));

        ShowAttributeTips(AttributType.ATT_WOOD, (int)(vo.MeVo.instance.AttWood - AttWood));
        ShowAttributeTips(AttributType.ATT_WATER, (int)(vo.MeVo.instance.AttWater - AttWater));
        ShowAttributeTips(AttributType.ATT_GOLD, (int)(vo.MeVo.instance.AttGold - AttGold));
        ShowAttributeTips(AttributType.ATT_FIRE, (int)(vo.MeVo.instance.AttFire - AttFire));
        ShowAttributeTips(AttributType.ATT_EARTH, (int)(vo.MeVo.instance.AttEarth - AttEarth));
        ShowAttributeTips(AttributType.ATT, (int)(vo.MeVo.instance.Att - Att));
        // A new snapshot means the next call reports only changes made after this one.
        setValue();
    }

    /// <summary>
    /// Earliest time the next queued tip may appear, which spaces tips half a second apart.
    /// </summary>
    private float nextTime;

    private float nextTime_zl;

    /// <summary>
    /// Time at which the finished counter starts to float and fade, one second after it reaches its
    /// target.
    /// </summary>
    private float overTime;

    public override void Update()
    {
        // Any branch below that has work this frame clears this flag; if none does, the view
        // closes at the end.
        bool isClose = true;

        if (msgQueue.Count > 0 && Time.time >= nextTime)
        {
            isClose = false;
            nextTime = Time.time + 0.5f;
            AttributMsg msg = msgQueue.Dequeue() as AttributMsg;
            GameObject go = null;
            // Reuses the first hidden label in the pool and clones the template only when every
            // pooled label is still visible.
            foreach (GameObject obj in msgObjs)
            {
                if (!obj.activeInHierarchy)
                {
                    go = obj;
                    break;
                }
            }
            if (go == null)
            {
                go = NGUITools.AddChild(gameObject, attLabel);
                msgObjs.Add(go);
            }
            UILabel label = go.GetComponent<UILabel>();
            label.alpha = 1;
            label.text = msg.msg;
            label.color = msg.color;
            go.transform.localPosition = new Vector3(msg.point.x, msg.point.y);
            go.SetActive(true);
        }
        for (int i = 0; i < msgObjs.Count; i++)
        {
            GameObject go = msgObjs[i];
            if (go.activeInHierarchy)
            {
                isClose = false;
                Vector3 pos = go.transform.localPosition;
                pos.y += 1;
                go.transform.localPosition = pos;
                // Each frame takes 0.03 from the alpha and keeps the lowered value, so a label
                // starting at alpha 1 hides itself after about 34 frames.
                float alpha = ((go.GetComponent(typeof(UILabel)) as UILabel).alpha = go.GetComponent<UILabel>().alpha - 0.03f);
                if (alpha <= 0) go.SetActive(false);
            }
        }

        //战力显示
        if (showZl)
        {
            isClose = false;
            // Once the counter shows the full change it waits until overTime, then rises 10 units
            // and loses 0.1 alpha per frame until it hides.
            if (tempAddZl == addZl)
            {
                if (Time.time >= overTime)
                {
                    Vector3 pos = zhanli.transform.localPosition;
                    pos.y += 10;
                    zhanli.transform.localPosition = pos;
                    zhanli.alpha = zhanli.alpha - 0.1f;
                    if (zhanli.alpha <= 0)
                    {
                        showZl = false;
                        NGUITools.SetActive(zhanli, false);
                    }
                }
            }
            else if (Time.time >= nextTime_zl)
            {
                nextTime_zl = Time.time + 0.03f;
                uint leftZl = 0;
                string symbol = string.Empty;
                if (isAddZl) symbol = "+";
                else symbol = "-";
                // Moves each decimal digit of the shown value one step toward the same digit of
                // the target. For a target of 25 shown from 0, the shown value goes 11, 22, 23,
                // 24, 25, one step every 0.03 seconds. Ten passes cover every digit a uint change
                // can have.
                for (int i = 0; i < 10; i++)
                {
                    double size = Math.Pow(10, i);
                    uint curZl = (uint)(addZl / size);
                    uint tempZl = (uint)(tempAddZl / size);
                    // The loop stops at the first digit position where both numbers have run out
                    // of digits.
                    if (curZl == 0 && tempZl == 0) break;
                    curZl = curZl % 10;
                    tempZl = tempZl % 10;
                    // A digit that already matches is kept, a lower one goes up by one, and a
                    // higher one goes down by one.
                    if (curZl == tempZl) leftZl = (uint)(leftZl + curZl * size);
                    else if (curZl > tempZl) leftZl = (uint)(leftZl + (tempZl + 1) * size);
                    else leftZl = (uint)(leftZl + (tempZl - 1) * size);
                }
                tempAddZl = leftZl;
                zhanli.text = symbol + tempAddZl;
                // Reaching the target starts the one-second hold before the fade.
                if (addZl == tempAddZl) overTime = Time.time + 1.0f;
            }
        }

        if (isClose)
            CloseView();
    }

    public override void Destroy()
    {
        // Empties the queue and the pool list; the label objects themselves are not destroyed
        // here.
        msgObjs.Clear();
        msgQueue.Clear();
    }
}
