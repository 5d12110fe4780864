/*
 * Shows goods the player has just gained as labels that float upward one at a time. SetPGoods
 * queues incoming goods and merges repeats of an id that is still waiting. OpenView shows the view
 * unless a roulette, lucky draw, loading screen or scene change is under way. Update then releases
 * one queued entry every 0.4 seconds onto a pooled GetItemit row. It closes the view once the
 * queue is empty and every row has drifted up and hidden itself, and closing clears both the queue
 * and the rows.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.manager;
using com.game.module.map;
using Proto;
using Com.Game.Module.Role;
using com.game.data;
using com.game.consts;
using com.game.utils;
using com.u3d.bases.display.character;
using com.game.module.effect;
using com.game.module.Mall;

class GetItemView : BaseView<GetItemView>
{
    private ItemContainer item;
    private UILabel labName;
    private GameObject itemMode;
    /// <summary>
    /// When set, OpenView drops everything queued and leaves the view closed.
    /// </summary>
    public static bool CanNotOpen;

    /// <summary>
    /// Time.time after which the next queued entry may be shown.
    /// </summary>
    private float nextTime;

    public GetItemView()
    { 
    }

    Queue<GetItemVo> items = new Queue<GetItemVo>();


    /// <summary>
    /// Rows are reused: a row is free whenever its GameObject is inactive, so the list only grows
    /// while every existing row is still floating.
    /// </summary>
    List<GetItemit> itemObjs = new List<GetItemit>();

    public override string url
    {
        get { return "UI/GetItem/GetItemView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopLayer; }
    }

    public override ViewType viewType
    {
        get { return ViewType.CityView; }
    }

    public override bool isDestroy
    {
        get { return false; }
    }
    protected override void Init()
    {

        // The "obj" child is a hidden template that rows are cloned from, and its local position
        // is every row's starting point.
        itemMode = FindChild("obj");
        itemMode.SetActive(false);
        // The first entry waits 0.3 s after init.
        nextTime = Time.time + 300 / 1000.0f;
    }

    public override void Update()
    {
        // During a scene change nothing is shown and the view is not closed.
        if (Singleton<MapMode>.Instance.IsChangingScene)
        {
            return;
        }
        var hasGetItem = items.Count > 0;
        #region  播放获得物品消息
        if (hasGetItem && Time.time > nextTime)
        {
            // A 0.4 s gap keeps consecutive rows from overlapping while they rise.
            nextTime = Time.time + 400 / 1000.0f;
            GetItemit itemObj = itemObjs.Find(it => !it.gameObject.activeSelf);
            if (itemObj == null)
            {
                var item = NGUITools.AddChild(gameObject, itemMode);
                item.transform.localPosition = itemMode.transform.localPosition;
                itemObj = NGUITools.AddMissingComponent<GetItemit>(item);
                itemObjs.Add(itemObj);
            }
            GetItemVo vo = items.Dequeue();
            itemObj.SetPGood(vo.pGoods, itemMode.transform.localPosition, vo.count);
        }
        // hasGetItem also stays true while any row is still visible, so the view closes only after
        // the last row finishes its climb.
        foreach (var it in itemObjs)
        {
            if (it.gameObject.activeSelf)
            {
                hasGetItem = true;
                break;
            }
        }
        #endregion
        if (!hasGetItem)
        {
            CloseView();
        }
    }

    public void SetPGoods(PCustomDataType.PGoods pGood)
    {
        // Goods arriving during the first full goods sync are ignored, so the starting inventory
        // is not shown as new gains.
        if (Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo)
        {
            return;
        }
        // If the same id is still waiting, its count grows instead; for example, 3 and then 2 of
        // one item show once as X5.
        foreach (GetItemVo vo in items)
        {
            if (vo.id == pGood.id)
            {
                vo.count += pGood.count;
                return;
            }
        }
        // The oldest entry is dropped once more than ten are waiting, so at most eleven are
        // queued.
        if (items.Count > 10) items.Dequeue();
        items.Enqueue(GetItemVo.ValueOf(pGood));
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        ClearPGoods();
    }

    public void ClearPGoods()
    {
        items.Clear();
        for (int i = 0; i < itemObjs.Count; i++)
        {
            var it = itemObjs[i];
            it.gameObject.SetActive(false);
        }
    }

    public override void OpenView()
    {
        if (Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.IsOpened ||
            Singleton<Com.Game.Module.LuckDraw.LuckDrawView>.Instance.IsOpened || Singleton<com.game.module.loading.StartLoadingView>.Instance.IsOpened)
        {
            items.Clear();
            return;
        }
        if (CanNotOpen)
        {
            items.Clear();
            return;
        }
        if (Singleton<MapMode>.Instance.IsChangingScene)
        {
            items.Clear();
            return;
        }

        // Unlike the cases above, the queue is kept here.
        if (Singleton<GoodsControl>.Instance.isFirstUpdateGoodsInfo)
        {
            return;
        }
        // If the view is already open, Update picks up the new entries on its own.
        if (!IsOpened)
        {
            base.OpenView();
        }
    }
}
