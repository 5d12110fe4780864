/*
 * Popup with a text box for entering a new name, loaded from its asset bundle on the top UI layer
 * and destroyed on close. Callers open it through the three-argument OpenView, which stores a
 * callback, an optional title and a cost before opening; HandleAfterOpenView then shows the title
 * and cost. Input has spaces and newlines stripped as it changes and is limited to 7 characters.
 * OK rejects empty or filtered names and otherwise passes the text to the callback without closing
 * the view.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;

namespace com.game.module.ChangeName
{
    class ChangeNameView : BaseView<ChangeNameView>
    {
        public ChangeNameView() { }

        public override string url
        {
            get
            {
                return "UI/ChangeName/ChangeNameView.assetbundle";
            }
        }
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
                return false;
            }
        }

        UILabel title1;
        UIInput input;
        Button btn_ok;
        UILabel lab_Money;
        int showMoney = 0;
        string title1_st = null;
        ChangeNameCallBack callback = null;

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                this.CloseView();
            };

            title1 = this.FindInChild<UILabel>("title1");
            input = this.FindInChild<UIInput>("input");
            input.onChange.Add(new EventDelegate(this.LimitSpecialChar));
            input.characterLimit = 7;
            btn_ok = this.FindInChild<Button>("btn_ok");
            btn_ok.onClick = this.OnOk;

            lab_Money = this.FindInChild<UILabel>("money");
        }

        private void LimitSpecialChar()
        {
            // Runs on every change, so spaces and newlines never reach the callback.
            string str = input.value;
            str = str.Replace(" ", string.Empty);
            str = str.Replace("\n", string.Empty);
            input.value = str;
        }

        protected override void HandleAfterOpenView()
        {
            // The money label is hidden when the cost is 0 or less.
            NGUITools.SetActive(lab_Money, showMoney > 0);
            lab_Money.text = showMoney.ToString();
            // Without a title, the prefab's own title text stays.
            if (!string.IsNullOrEmpty(title1_st))
            {
                title1.text = title1_st;
            }
        }

        private void OnOk(GameObject obj)
        {
            if (StringUtils.isEmpty(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("ChangeNameView_100"), MessageManager.ShowType.NORMAL);
                return;
            }

            // The chat view's word filter is reused to reject names.
            if (Singleton<Com.Game.Module.Chat.ChatView>.Instance.ContainsFilter(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("RoleCreateView_700"), MessageManager.ShowType.NORMAL);
                return;
            }
            // The view stays open here; the controller closes it when the rename succeeds.
            if (callback != null)
            {
                callback(input.value);  
            }
        }

        public void OpenView(ChangeNameCallBack callback, string title1 = null, int showMoney = 0)
        {
            // Values must be stored before the base OpenView runs, since HandleAfterOpenView reads
            // them.
            this.callback = callback;
            this.title1_st = title1;
            this.showMoney = showMoney;
            this.OpenView();
        }
    }
}
