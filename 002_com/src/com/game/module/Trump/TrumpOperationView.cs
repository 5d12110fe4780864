/*
 * Runs the trump detail window. The header shows the name, a row of stars, a type icon, the fight
 * value and a head item. Prev and next buttons step through TrumpMode.AllTrumps, and two toggles
 * switch between the TrumpInfoView and TrumpMarkView child panels. Init attaches those child views
 * to child objects of this window and hides them. OpenView looks up the entry by template id,
 * fills the header and opens the panel for the selected toggle. Update events from TrumpMode,
 * GoodsMode and TrumpMarkMode refresh the header or the mark badge.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using PCustomDataType;

using System;
using System.Collections.Generic;

using System.Linq;
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.module.SystemData;
using Assets.Scripts.com.game.consts;
using com.game.module.tiangong;
using com.game.sound;
using com.u3d.bases.display.character;
using Com.Game.Module.Guild;
using com.game.Public.UICommon;
using com.u3d.bases.display;
using Proto;
using com.game.Public.Confirm;
using com.u3d.bases.debug;

namespace Com.Game.Module.Trump
{
    internal class TrumpOperationView : BaseView<TrumpOperationView>
    {
        /// <summary>
        /// The entry being shown; null before OpenView and after the close button, and while it is
        /// null OpenChild and SetTrumpInfo do nothing.
        /// </summary>
        private TrumpVo currentTrump;

        /// <summary>
        /// 名称:
        /// </summary>
        public UILabel lab_Name;   
             
        /// <summary>
        /// 星阶
        /// </summary>
        private List<UISprite> stars;

        private  UILabel lab_title;

        private Button btn_prev;

        private Button btn_next;

        private Button CloseButton;
        /// <summary>
        /// 基础信息
        /// </summary>
        public UIToggle tog_info;
        /// <summary>
        /// 培养和训练
        /// </summary>
        public UIToggle tog_mark;

        /// <summary>
        /// The last toggle switched on; OnStateChange compares against it so selecting the current
        /// tab again does not reopen its panel.
        /// </summary>
        private UIToggle curTog;

        /// <summary>
        /// Badge on the mark toggle, kept in step with TrumpMarkMode.isMarkFree at Init and on
        /// UPDATE_RED.
        /// </summary>
        private GameObject hhhd_Mark;
        
        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            lab_title = FindInChild<UILabel>("title");
            lab_Name = NGUITools.FindInChild<UILabel>(gameObject, "info/name/label");
            stars = new List<UISprite>();
            // Collects the seven star sprites named 1 to 7 under info/stars, in order.
            for (int i = 1; i <= 7; i++)
            {
                stars.Add(NGUITools.FindInChild<UISprite>(gameObject, "info/stars/" + i));
            }
            CloseButton = FindInChild<Button>("btn_close");
            CloseButton.onClick = OnCloseClick;

            btn_prev = FindInChild<Button>("switchButtons/btn_prev");
            btn_prev.onClick = onBtnPrevClick;
            btn_next = FindInChild<Button>("switchButtons/btn_next");
            btn_next.onClick = onBtnNextClick;

            tog_info = FindInChild<UIToggle>("function/info");
            tog_info.onStateChange = OnStateChange;
            tog_mark = FindInChild<UIToggle>("function/mark");
            tog_mark.onStateChange = OnStateChange;

            hhhd_Mark = FindChild("function/mark/hhhd");
            hhhd_Mark.SetActive(Singleton<TrumpMarkMode>.Instance.isMarkFree);
            //培养是否开启
            tog_mark.SetActive(GameConfig.isFuncOpen(100));

            currentTrump = null;

            // The child views receive their game objects here, so this window's Init must run
            // before either of them is opened.
            Singleton<TrumpInfoView>.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpinfo");

            Singleton<TrumpInfoView>.Instance.gameObject.SetActive(false);

            Singleton<TrumpMarkView>.Instance.gameObject = NGUITools.FindChild(gameObject, "Mark");
            Singleton<TrumpMarkView>.Instance.gameObject.SetActive(false);

        }

        /// <summary>
        /// 设置几星
        /// </summary>
        /// <param name="starNum"></param>
        private void SetStars(uint starNum)
        {
            for (int i = 0; i < stars.Count; i++)
            {
                // Shows the first starNum sprites; e.g. starNum 3 shows indexes 0 to 2 and hides
                // the rest, and values of 7 or more show all of them.
                NGUITools.SetActive(stars[i], i < starNum);
            }
        }

        private void OnStateChange(bool state)
        {
            // Only a toggle turning on reacts; the toggle turning off fires with state false and
            // is ignored.
            if (state)
            {
                if (UIToggle.current != curTog)
                {
                    curTog = UIToggle.current;
                    OpenChild();
                }
            }
        }
        /// <summary>
        /// 显示哪个子页签
        /// </summary>
        void OpenChild()
        {
            if (!IsOpened)
                return;
            if (currentTrump == null)
                return;
            // If TrumpMarkView does not open, the info toggle is switched back on and the info
            // panel stays in place.
            if (curTog == tog_mark)
            {
                Singleton<TrumpMarkView>.Instance.OpenView(currentTrump.trumpId);
                if (Singleton<TrumpMarkView>.Instance.IsOpened)
                    Singleton<TrumpInfoView>.Instance.CloseView();
                else
                    tog_info.value = true;
            }
            else if (curTog == tog_info)
            {
                Singleton<TrumpInfoView>.Instance.OpenView(currentTrump.trumpId);
                Singleton<TrumpMarkView>.Instance.CloseView();
            }
        }

        public void OpenView(uint trumpId)
        {
            // base.OpenView runs first, so IsOpened is already true when OpenChild checks it.
            base.OpenView();
            currentTrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
            SetTrumpInfo();
            OpenChild();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpMarkMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpMarkMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<TrumpInfoView>.Instance.CloseView();
            Singleton<TrumpMarkView>.Instance.CloseView();
        }

        private void updateSwitchButtons()
        {
            // Stepping between entries needs at least two of them.
            btn_prev.SetActive(Singleton<TrumpMode>.Instance.AllTrumps.Count > 1);
            btn_next.SetActive(Singleton<TrumpMode>.Instance.AllTrumps.Count > 1);
        }

        public override void DataUpdated(object sender, int code)
        {
            // From TrumpMode only UpdatedTrump refreshes the header; other codes are ignored here.
            if (sender == Singleton<TrumpMode>.Instance)
            {
                if (code == TrumpMode.UpdatedTrump)
                {
                    updateSwitchButtons();
                    SetTrumpInfo();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_PET_GOODS)
                {
                    if (currentTrump != null)
                    {
                        updateSwitchButtons();
                        SetTrumpInfo();
                    }
                }
            }
            else if (sender == Singleton<TrumpMarkMode>.Instance)
            {
                if(code == Singleton<TrumpMarkMode>.Instance.UPDATE_RED)
                {
                    hhhd_Mark.SetActive(Singleton<TrumpMarkMode>.Instance.isMarkFree);
                }
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            currentTrump = null;
            // Switching back to the info toggle makes the info panel the selected tab the next
            // time the window opens.
            tog_info.value = true;
            base.CloseView();
        }

        private void onBtnPrevClick(GameObject go)
        {
            // Finds the current position in the sorted list by instance id.
            int curIndex = Singleton<TrumpMode>.Instance.GetTrumpIndexById(TrumpVo.long2int(currentTrump.Id));
            TrumpVo vo = getNearTrumpOrPet(curIndex, -1, currentTrump.SysTrump.control);
            OpenView(vo.trumpId);
        }

        private void onBtnNextClick(GameObject go)
        {
            int curIndex = Singleton<TrumpMode>.Instance.GetTrumpIndexById(TrumpVo.long2int(currentTrump.Id));
            TrumpVo vo = getNearTrumpOrPet(curIndex, 1, currentTrump.SysTrump.control);
            OpenView(vo.trumpId);
        }

        /// <summary>
        /// Steps by value around AllTrumps, wrapping at both ends, until it finds an entry whose
        /// control flag equals isPet, so prev and next stay within the same kind. For example, with
        /// 4 entries, index 3 plus 1 wraps to 0. The current entry matches too, so if no other
        /// entry of its kind exists the search comes back to it.
        /// </summary>
        private TrumpVo getNearTrumpOrPet(int curIndex, int value, bool isPet)
        {
            curIndex += value;
            if (curIndex >= Singleton<TrumpMode>.Instance.AllTrumps.Count)
            {
                curIndex = 0;
            }
            if (curIndex < 0)
            {
                curIndex = Singleton<TrumpMode>.Instance.AllTrumps.Count - 1;
            }
            TrumpVo vo = Singleton<TrumpMode>.Instance.AllTrumps[curIndex];
            if (vo.SysTrump.control == isPet)
            {
                return vo;
            }
            return getNearTrumpOrPet(curIndex, value, isPet);
        }

        private void SetTrumpInfo()
        {
            if (currentTrump == null)
                return;
            lab_title.text = currentTrump.SysTrump.control ? LanguageManager.GetWord("TrumpOperationView_100") : LanguageManager.GetWord("TrumpOperationView_200");
            PTrump pet = currentTrump.pTrump;
            SysTrumpVo trumpVo = currentTrump.SysTrump;
            if (currentTrump != null)
            {
                // The head item is built from the instance id; the type icon comes from the table
                // row's title.
                Singleton<ItemManager>.Instance.InitItemByUId(NGUITools.FindChild(gameObject, "info/head"), TrumpVo.long2int(currentTrump.Id), com.game.consts.ItemType.Trump);
                NGUITools.FindInChild<UISprite>(gameObject, "info/type/icon").spriteName = UIUtils.GetFiveImageName(trumpVo.title);
                lab_Name.text = TrumpLogic.GetGradeDes(pet.quality, currentTrump.Name, true);
                SetStars(pet.star);
                NGUITools.FindInChild<UILabel>(gameObject, "info/fightvalue").text = currentTrump.fight.ToString();
            }
        }
    }
}
