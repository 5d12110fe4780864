/*
 * Turns UI widgets into tooltip triggers by writing press or click handlers into them. Each
 * register method captures its data and rule in a closure, so nothing is stored on the manager
 * itself. A press opens the matching tips view at the widget's world x/y position. A release
 * closes that view only under A_AutoRule. openTrumpTips routes each trump data shape to the
 * matching TrumpTipsView overload, and the goods path sends trump ids there as well.
 */
using UnityEngine;
using com.u3d.bases.debug;
using com.game.module.test;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using com.game.data;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using PCustomDataType;
using com.game.Public.Message;
using com.game.module.Tips;
using Assets.Scripts.com.game.module.Tips;

/// <summary>
/// tips统一管理器
/// </summary>
namespace Com.Game.Module.Tips
{
    /// <summary>
    /// tips 弹出规则
    /// </summary>
    public enum PopupRule
    {
        /// <summary>
        /// 自动弹出规则
        /// 页面tips触发事件(UIEventTrigger)的onPress事件中传来的false状态，会关闭tips界面
        /// </summary>
        A_AutoRule = 0,
        /// <summary>
        /// 手动弹出规则
        /// 页面tips触发事件(UIEventTrigger)的onPress事件中传来的false状态，不会关闭tips界面，需要手动关闭
        /// </summary>
        B_ManualRule,
        /// <summary>
        /// Auto is an alias for A_AutoRule (0), and the names after it count on from 0, so Click is
        /// 1, the same value as B_ManualRule, and the rest run 2 to 6.
        /// </summary>
        Auto = A_AutoRule,
        Click, RuleNearTarget, Right, ItemIcon, BorderDown, PR_STANDARD
    }

    public class TipsManager : Singleton<TipsManager>
    {
        public void CloseAllTips()
        {
        }

        /// <summary>
        /// 通过模型ID打开tips提示
        /// </summary>
        /// <param name="monsterId">模型ID</param>
        /// <param name="monsterContainer">模型container</param>
        /// <param name="popupRule">弹出规则</param>
        /// <param name="layerType">视图层级</param>
        public void openTipsByMonsterId(uint monsterId, MonsterContainer monsterContainer, PopupRule popupRule, ViewLayer layerType = ViewLayer.TopUILabyer)
        {
            if (monsterContainer == null)
            {
                Log.error(monsterContainer, "can not be null");
                return;
            }

            // Assigning rather than adding means a later registration on the same container
            // replaces this handler.
            monsterContainer.onPress = delegate(GameObject go, bool state)
            {
                if (state)//按下时弹出tips提示
                {
                    Singleton<MonsterTipsView>.Instance.
                        openViewByMonsterVo(monsterId, popupRule, monsterContainer.transform.position.x, monsterContainer.transform.position.y, layerType);
                }
                else if (popupRule == PopupRule.A_AutoRule)//松开鼠标关闭
                {
                    Singleton<MonsterTipsView>.Instance.CloseView();
                }
            };
        }

        /// <summary>
        /// 通过物品ID打开tips提示
        /// </summary>
        /// <param name="goodsId">物品ID</param>
        /// <param name="itemContainer">物品container</param>
        /// <param name="popupRule">弹出规则</param>
        public void openTipsByGoodsId(uint goodsId, ItemContainer itemContainer, PopupRule popupRule)
        {
            if (itemContainer == null)
            {
                Log.error(itemContainer, "can not be null");
                return;
            }

            itemContainer.onPress = delegate(GameObject go, bool state)
            {
                if (state)//按下时弹出tips提示
                {
                    // The category checks run in the same order on press and on release, so a
                    // release closes the same view the press opened.
                    if (GoodsConst.IsEquip(goodsId))//装备
                    {
                        Singleton<EquipmentTipsView>.Instance.openViewByGoodsId(goodsId, popupRule, itemContainer.transform.position.x, itemContainer.transform.position.y);
                    }
                    else if (GoodsConst.IsTrump(goodsId))
                    {
                        // Trump goods go through openTrumpTips with the uint id, which takes its
                        // int/uint branch.
                        openTrumpTips(goodsId, itemContainer, popupRule);
                    }
                    else if (GoodsConst.IsPowerGoods(goodsId))
                    {
                        Singleton<PowerTipsView>.Instance.openViewByPPower(
                            goodsId, popupRule, 
                            itemContainer.transform.position.x, itemContainer.transform.position.y, 
                            PowerTipsType.Simple);
                    }
                    else
                    {
                        Singleton<GoodsTipsView>.Instance.openViewByGoodsId(goodsId, popupRule, itemContainer.transform.position.x, itemContainer.transform.position.y);
                    }
                }
                else if (popupRule == PopupRule.A_AutoRule)//松开鼠标关闭
                {
                    if (GoodsConst.IsEquip(goodsId))//装备
                    {
                        Singleton<EquipmentTipsView>.Instance.CloseView();
                    }
                    else if (GoodsConst.IsTrump(goodsId))
                    {
                        Singleton<TrumpTipsView>.Instance.CloseView();
                    }
                    else if (GoodsConst.IsPowerGoods(goodsId))
                    {
                        Singleton<PowerTipsView>.Instance.CloseView();
                    }
                    else
                    {
                        Singleton<GoodsTipsView>.Instance.CloseView();
                    }
                }
            };
        }

        /// <summary>
        /// A null data clears the press handler, which unregisters a slot that no longer holds a
        /// trump; otherwise data may be any shape that openTrumpTips accepts.
        /// </summary>
        public void regisetTipsByTrump(object data, UIWidgetContainer container, PopupRule popupRule = PopupRule.A_AutoRule)
        {
            // When the cast succeeds, the handler is written through the Button-typed reference;
            // otherwise it is written through the base type, and member lookup follows that static
            // type.
            Button btn = container as Button;
            if (data == null)
            {
                if (btn != null)
                {
                    btn.onPress = null;
                }
                else
                {
                    container.onPress = null;
                }
                return;
            }

            // The closure captures data, container and popupRule at registration, so changing them
            // later needs a new registration.
            UIWidgetContainer.BoolDelegate deleg = delegate(GameObject go, bool state)
            {
                if (state)//按下时弹出tips提示
                {
                    openTrumpTips(data, container, popupRule);
                }
                else if (popupRule == PopupRule.A_AutoRule)//松开鼠标关闭
                {
                    Singleton<TrumpTipsView>.Instance.CloseView();
                }
            };

            if (btn != null)
            {
                btn.onPress = deleg;
            }
            else
            {
                container.onPress = deleg;
            }
        }

        /// <summary>
        /// Uses the pressed object's own position rather than the wc passed in, and has no
        /// null-text branch, so the handler is always installed.
        /// </summary>
        public void registTextTips(UIWidgetContainer wc, string text, PopupRule rule) {
            wc.onPress = delegate(GameObject go, bool state) { 
                if (state) {
                    Vector3 pos = go.transform.position;
                    Singleton<TextTipsView>.Instance.openView(text, rule, pos.x, pos.y);
                }
                else if (rule == PopupRule.A_AutoRule) {
                    Singleton<TextTipsView>.Instance.CloseView();
                }
            };
        }

        /// <summary>
        /// A boxed int has to be unboxed as int before converting, so (int)5 becomes (uint)5 here;
        /// a value of any type not listed opens nothing.
        /// </summary>
        public void openTrumpTips(object data, UIWidgetContainer container, PopupRule popupRule)
        {
            if (data is int || data is uint)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpId(data is int ? (uint)(int)data : (uint)data,
                        popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is PCustomDataType.PTrump)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpVo(
                        (PCustomDataType.PTrump)data,
                        popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is TrumpVo)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpVo(
                        (TrumpVo)data,
                        popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is LingBaoGroupItemVO)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpVo(
                           (LingBaoGroupItemVO)data,
                           popupRule, container.transform.position.x, container.transform.position.y);
            }
            else if (data is PCustomDataType.PTrumpSetSnapshot)
            {
                Singleton<TrumpTipsView>.Instance.openViewByTrumpVo(
                        (PCustomDataType.PTrumpSetSnapshot)data,
                        popupRule, container.transform.position.x, container.transform.position.y);
            }
        }


        /// <summary>
        /// Follows the same pattern as regisetTipsByTrump, and also captures the PowerTipsType so
        /// that every press opens the same view style.
        /// </summary>
        public void regisetTipsByPPower(PPower data, UIWidgetContainer container, PopupRule popupRule, PowerTipsType type)
        {
            Button btn = container as Button;
            if (data == null)
            {
                if (btn != null)
                {
                    btn.onPress = null;
                }
                else
                {
                    container.onPress = null;
                }
                return;
            }

            UIWidgetContainer.BoolDelegate deleg = delegate(GameObject go, bool state)
            {
                if (state)//按下时弹出tips提示
                {
                    Singleton<PowerTipsView>.Instance.openViewByPPower(data, popupRule, 
                        container.transform.position.x, container.transform.position.y, type);
                }
                else if (popupRule == PopupRule.A_AutoRule)//松开鼠标关闭
                {
                    Singleton<PowerTipsView>.Instance.CloseView();
                }
            };

            if (btn != null)
            {
                btn.onPress = deleg;
            }
            else
            {
                container.onPress = deleg;
            }
            }

        /// <summary>
        /// Uses click rather than press, and takes no popup rule, so the activity tip opens on
        /// click and is never closed by a release.
        /// </summary>
        public void regiestActivityTips(SysDailyActivityVo data, UIWidgetContainer container)
        {
                Button btn = container as Button;
            if (data == null)
            {
                if (btn != null)
                {
                    btn.onClick = null;
                }
                else
                {
                    container.onClick = null;
                }
                return;
            }

            UIWidgetContainer.VoidDelegate deleg = delegate(GameObject go)
            {
                Singleton<ActivityTipsView>.Instance.openViewByVO(data, container.transform.position.x, container.transform.position.y);
          };

            if (btn != null)
            {
                btn.onClick = deleg;
            }
            else
            {
                container.onClick = deleg;
            }
        }
    }
}
