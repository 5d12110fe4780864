/*
 * A singleton popup for worshipping a guild member. Init hides the popup and sets up three
 * MobaiItem rows, one per MobaiType value 1 to 3. setRoleId stores the target, shows the popup and
 * refreshes the remaining-count text. chooseMobaiType asks for confirmation only for the diamond
 * type, then SureMobai shows the waiting view and sends the request through GuildMode.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;

namespace Com.Game.Module.Guild
{
    public class MobaiAlertView : Singleton<MobaiAlertView>
    {
        private GameObject alertViewGameObject;
        private Button btn_close;
        private UILabel labTime;
        private List<MobaiItem> mobaiItems;
        private ulong toRoleId;


        public MobaiAlertView()
        {

        }

        #region 1:继承重写
        /// <summary>
        /// Must be called with the popup object before setRoleId or SetTime are used; everything
        /// else reads alertViewGameObject.
        /// </summary>
        public void Init(GameObject obj)
        {
            alertViewGameObject = obj;
            alertViewGameObject.SetActive(false);
            initView();
            initClick();
        }
        #endregion

        #region 2:初始化数据
        private void initView()
        {
            btn_close = alertViewGameObject.FindInChild<Button>("content/btn_return");
            labTime = alertViewGameObject.FindInChild<UILabel>("content/time");
            mobaiItems = new List<MobaiItem>();

            // The loop index doubles as the enum value, so item1 to item3 map to MobaiType values
            // 1, 2 and 3 in order.
            for (byte i = 1; i <= 3; i++)
            {
                MobaiItem mobaiItem = new MobaiItem();

                GameObject obj = alertViewGameObject.transform.Find("content/item" + i).gameObject;

                mobaiItem.Init(obj);
                mobaiItem.SetType((MobaiType)i);
            }
        }

        private void initClick()
        {
            btn_close.onClick = closeOnClick;
        }

        private void closeOnClick(GameObject go)
        {
            closeView();
        }

        public void closeView()
        {
            alertViewGameObject.SetActive(false);
        }
        #endregion

        public void setRoleId(ulong roleId)
        {
            toRoleId = roleId;

            alertViewGameObject.SetActive(true);

            SetTime();
        }

        /// <summary>
        /// Does nothing unless the popup exists and is active, so GuildMode can call it after any
        /// count change. Example: a maximum of 5 with 2 used shows 3 of 5.
        /// </summary>
        public void SetTime()
        {
            if (alertViewGameObject != null && alertViewGameObject.activeSelf)
            {
                byte num = (byte)(GuildMode.Instance.maxWorshipedTime - GuildMode.Instance.worshipTime);

                labTime.text = string.Format(LanguageManager.GetWord("GuildView_2000"), num, GuildMode.Instance.maxWorshipedTime);
            }
        }

        /// <summary>
        /// Only TypeDiam needs the OK/Cancel step; cancelling it sends nothing, while the other
        /// types go straight to SureMobai.
        /// </summary>
        public void chooseMobaiType(MobaiType type)
        {
            if (type == MobaiType.TypeDiam)
            {
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert( LanguageManager.GetWord("MobaiAlertView_100"), "OK_CANCEL", (() =>
                {
                    SureMobai(type);
                }), NGUIText.Alignment.Automatic);
            }
            else
            {
                SureMobai(type);
            }

        }

        /// <summary>
        /// The waiting view is opened before the request so input is covered while the server
        /// replies; the target is the id stored by the last setRoleId.
        /// </summary>
        private void SureMobai(MobaiType type)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();

            GuildMode.Instance.Mobai(toRoleId, (byte)(int)type);
        }
    }
}
