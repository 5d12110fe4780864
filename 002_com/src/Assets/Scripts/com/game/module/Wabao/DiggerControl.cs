/*
 * Routes the four module 67 server replies for treasure digging and the money tree to DiggerModle
 * or to on-screen feedback. NetListener registers one handler per command string. Each handler
 * reads its message from the packet stream; all except the position reply show the error code
 * instead of acting when it is non-zero. A successful tree shake plays UI effect 30014 and removes
 * it four seconds later through a timer.
 */
using System;

using Proto;
using PCustomDataType;

using com.game;
using com.game.start;
using com.game.sound;
using com.game.vo;
using com.game.module.test;
using com.game.data;
using com.game.utils;
using com.game.module.login;
using com.game.manager;

using com.net.interfaces;
using com.net;
using com.game.Public.Message;
using UnityEngine;
using com.game.module.effect;
using com.game.module.Mail;
using com.game.module.Chat;



namespace Assets.Scripts.com.game.module.Wabao
{
    class DiggerControl : BaseControl<DiggerControl>
    {
        public DiggerControl()
            : base()
        { }

        protected override void NetListener()
        {
            AppNet.main.addCMD("17153", Fun_67_1);    //	挖宝 - 晶石位置信息
            AppNet.main.addCMD("17154", Fun_67_2);    //	挖宝 - 奖励
            AppNet.main.addCMD("17155", Fun_67_3);    // 摇钱树
            AppNet.main.addCMD("17156", Fun_67_4);    // 摇钱树领奖

        }

        //	挖宝 - 晶石位置信息
        public void Fun_67_1(INetData data)
        {
            DiggerInfoMsg_67_1 message = new DiggerInfoMsg_67_1();
            // The position reply has no code check; its list is handed straight to the model,
            // which may start an automatic walk.
            message.read(data.GetMemoryStream());

            Singleton<DiggerModle>.Instance.GetDiggerInfo(message);
        }

        //	挖宝 - 奖励
        public void Fun_67_2(INetData data)
        {
            DiggerDoMsg_67_2 message = new DiggerDoMsg_67_2();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
            }
            else
            {
                // Opens the reward view and stores the dig results; see
                // DiggerModle.GetListDiggerResult.
                Singleton<DiggerModle>.Instance.GetListDiggerResult(message);
            }
        }

        //  摇钱树
        public void Fun_67_3(INetData data)
        {
            DiggerShakeTreeMsg_67_3 message = new DiggerShakeTreeMsg_67_3();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30014", Vector3.zero, null, true, EffectCreatedCallback, false, false);

                // Reads reward[0], so a successful shake reply is expected to carry at least one
                // reward entry.
                MessageManager.Show(String.Format(LanguageManager.GetWord("DiggerControl_100"),message.reward[0].val), MessageManager.ShowType.NORMAL);
                // Removal is time-based and does not track a particular effect instance; it
                // removes effect 30014 by id after four seconds.
                vp_Timer.In(4.0f,destroyEffect);
            }

        }
        public void Fun_67_4(INetData data)   // 摇钱树领奖
        {
            DiggerGetRewardMsg_67_4 message = new DiggerGetRewardMsg_67_4();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
            }
            else
            { 
               // The model announces the reward and may use another item, based on the reward type
               // stored from the last dig result.
               Singleton<DiggerModle>.Instance.getRewardAfter();
            }
        }
        /// <summary>
        /// Pins the created effect at local height 0.3 on the z = 0 plane and moves it to the TopUI
        /// layer so it draws above other UI.
        /// </summary>
        private void EffectCreatedCallback(GameObject effectObj)
        {
            Vector3 pos = effectObj.transform.localPosition;
            pos.z = 0;
            pos.y = 0.3f;
            effectObj.transform.localPosition = pos;

            NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("TopUI"));
        }

        private void destroyEffect()
        { 
            EffectMgr.Instance.RemoveEffect("30014", true);
        }
    }
}
