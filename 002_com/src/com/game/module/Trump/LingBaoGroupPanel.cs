/*
 * Shows the team-editing screen for one group type. The screen edits a clone of the stored layout,
 * so the stored data only changes when OK is pressed. ShowPanel has to be called first, because it
 * creates lingBaoView and sets its group type, and Init reads both. For DOU_ZHAN_FA_CHANG,
 * ShowPanel sends request 38_14 instead of opening the screen, and DataUpdated opens it once the
 * matching update code arrives. Pressing OK checks the layout, writes it back to LingBaoGroupMode,
 * saves it, and passes it to the caller's callback.
 */
using UnityEngine;
using com.game.module.test;

using com.game.vo;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using System;

namespace Com.Game.Module.Trump
{
    public class LingBaoGroupPanel : BaseView<LingBaoGroupPanel>
    {
        public override string url
        {
            get
            {
                return "UI/Trump/LingBaoGroupPanel.assetbundle";
            }
        }

        private UIGrid funcGrid;
        private UIToggle allBtn;
        private UIToggle rentBtn;

        private LingBaoGroupView lingBaoView;

        public Action<LingBaoGroupVO> OKHandler;
        private Button btn_ok;

        private string btnOkLabel = string.Empty;

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsFullUI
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

        protected override void Init()
        {
            // This handler closes the panel without touching LingBaoGroupMode. Edits made to the
            // clone are therefore simply discarded.
            FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                CloseView();
            };

            funcGrid = FindInChild<UIGrid>("function");
            allBtn = FindInChild<UIToggle>("function/all");
            rentBtn = FindInChild<UIToggle>("function/rent");
            allBtn.onStateChange = OnToggleChange;
            rentBtn.onStateChange = OnToggleChange;

            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OkBtnClick;

            // For these four types the rent toggle is hidden. Reposition then re-lays out the grid
            // around the toggles that remain.
            if (lingBaoView.groupType == TRUMP_GROUP_TYPE.DianFengDuiJue ||
                lingBaoView.groupType == TRUMP_GROUP_TYPE.FENG_YUN_BANG ||
                lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuAttack ||
                lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuDefense
                )
            {
                rentBtn.SetActive(false);
                funcGrid.Reposition();
            }

            allBtn.value = true;

            // If SetOkBtnLabel set a label before Init ran, that label wins. Otherwise these types
            // get the LingBaoGroupPanel_100 text, and all other types get the
            // LingBaoGroupPanel_200 text.
            if (lingBaoView.groupType == TRUMP_GROUP_TYPE.Temp || lingBaoView.groupType == TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG || lingBaoView.groupType == TRUMP_GROUP_TYPE.NORMAL || lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuAttack)
            {
                if (string.IsNullOrEmpty(btnOkLabel))
                {
                    SetOkBtnLabel(LanguageManager.GetWord("LingBaoGroupPanel_100"));
                }
                else
                {
                    SetOkBtnLabel(btnOkLabel);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(btnOkLabel))
                {
                    SetOkBtnLabel(LanguageManager.GetWord("LingBaoGroupPanel_200"));
                }
                else
                {
                    SetOkBtnLabel(btnOkLabel);
                }
            }

            lingBaoView.buildView(FindChild("LingBaoGroup"));
        }

        protected override void HandleBeforeCloseView()
        {
            // The custom OK label is cleared on close, so the next opening falls back to the
            // default unless SetOkBtnLabel is called again.
            btnOkLabel = string.Empty;
        }

        //注册事件
        public override void RegisterUpdateHandler()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated += DataUpdated;
        }

        //取消数据事件
        public override void CancelUpdateHandler()
        {
            Singleton<LingBaoGroupMode>.Instance.dataUpdated -= DataUpdated;
        }

        //监听数据
        public override void DataUpdated(object sender, int code)
        {
            // Only updates for this panel's own group type are handled. The handler drops the
            // waiting view, clones the newly stored layout, and opens the panel.
            if (code == (int)lingBaoView.groupType)
            {
                Singleton<WaitingView>.Instance.CloseView();
                lingBaoView.groupVO = Singleton<LingBaoGroupMode>.Instance.groupDic[lingBaoView.groupType].clone();
                OpenView();
            }
        }

        public void ShowPanel(TRUMP_GROUP_TYPE groupType = TRUMP_GROUP_TYPE.Temp, Action<LingBaoGroupVO> callback = null)
        {
            OKHandler = callback;

            // A new LingBaoGroupView is made on every call, so no state from an earlier opening
            // carries over.
            lingBaoView = new LingBaoGroupView();
            lingBaoView.groupType = groupType;

            if (groupType == TRUMP_GROUP_TYPE.Temp)
            {
                // For Temp, the previous temporary result is dropped, and editing starts from a
                // copy of the NORMAL layout.
                Singleton<LingBaoGroupMode>.Instance.clearTempVO();
                lingBaoView.groupVO = Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.NORMAL].clone();
                OpenView();
            }
            else
            {
                if (groupType == TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG)
                {
                    Singleton<WaitingView>.Instance.OpenView();
                    // The handler is registered before the request is sent, so the reply's update
                    // is not missed.
                    RegisterUpdateHandler();
                    Singleton<LingBaoGroupControl>.Instance.SendRequest38_14(groupType);

                }
                else
                {
                    lingBaoView.groupVO = Singleton<LingBaoGroupMode>.Instance.groupDic[groupType].clone(); 
                    OpenView();

                }
            }
        }

        public void SetOkBtnLabel(string str)
        {
            btnOkLabel = str;
            // btn_ok is still null before Init runs. In that case the text is only stored, and
            // Init applies it later.
            if (btn_ok != null)
            {
                btn_ok.label.text = btnOkLabel;
            }
        }

        private void OkBtnClick(GameObject go)
        {
            // A DOU_ZHAN_FA_CHANG team is rejected if any of its spirit treasures has a recorded
            // hp of 0.
            if (lingBaoView.groupType == TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG && lingBaoView.groupVO.isHaveNullHpLingBao())
            {
                MessageManager.Show(LanguageManager.GetWord("LingBaoGroupPanel_300"), MessageManager.ShowType.NORMAL);
                return;
            }

            if (lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuDefense || lingBaoView.groupType == TRUMP_GROUP_TYPE.ZiFuAttack)
            {
                if (!lingBaoView.groupVO.CheckContainPet())
                {
                    MessageManager.Show(LanguageManager.GetWord("LingBaoGroupPanel_400"), MessageManager.ShowType.NORMAL);
                    return;
                }
            }

            if (lingBaoView.groupType != TRUMP_GROUP_TYPE.Temp)
            {
                // The edited object itself, not a copy, is stored, and it is also stored as Temp
                // below. If this panel's DataUpdated is subscribed, the DataUpdate call here
                // matches its own type, re-clones the layout, and calls OpenView again.
                Singleton<LingBaoGroupMode>.Instance.groupDic[lingBaoView.groupType] = lingBaoView.groupVO;
                Singleton<LingBaoGroupControl>.Instance.SaveGroup(lingBaoView.groupType);
                Singleton<LingBaoGroupMode>.Instance.DataUpdate((int)lingBaoView.groupType);
            }

            // Temp always ends up holding the latest confirmed layout, whatever the panel's type.
            Singleton<LingBaoGroupMode>.Instance.groupDic[TRUMP_GROUP_TYPE.Temp] = lingBaoView.groupVO;

            if (OKHandler != null)
            {
                OKHandler(lingBaoView.groupVO);
            }

            // For ZiFuAttack the panel stays open after confirming.
            if (lingBaoView.groupType != TRUMP_GROUP_TYPE.ZiFuAttack)
            {
                CloseView();
            }
        }


        private void OnToggleChange(bool state)
        {
            // Only the toggle that turns on is acted on, so the off event from the other toggle is
            // ignored. UIToggle.current tells which toggle fired.
            if (state)
            {
                if (UIToggle.current == allBtn)
                {
                    lingBaoView.lingBaoViewType = LingBaoViewType.ALL;
                }
                else
                {
                    lingBaoView.lingBaoViewType = LingBaoViewType.RENT;
                }
            }
        }

        public override void Clear()
        {
            lingBaoView.Clear();
            base.Clear();
        }
    }
}
