/*
 * Client-side network controller for the ZiFu module's protocol module 60. Each request method
 * writes its arguments into a new MemoryStream with Module_60.write_60_N and sends it as module
 * 60, sub-command N; the reply arrives at the matching Fun_60_N handler registered in NetListener.
 * Most handlers show the error through ErrorCodeManager when the reply code is non-zero, some
 * apply their reply without a code check, and the data otherwise goes to the shared ZiFuMode
 * singleton, which holds the module's state. Map-enter events from MapMode start a fight, set up
 * the zifu map or treat the player as leaving. Attack rewards wait in ZiFuMode until the next map
 * entry shows and clears them.
 */
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;
using PCustomDataType;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Trump;
namespace Assets.Scripts.com.game.module.ZiFu
{
   class ZiFuControl : BaseControl<ZiFuControl>
    {
        /// <summary>
        /// Set by the first requestPetGroupData call and never cleared in this class, so the two
        /// formation requests go out only once for the controller's lifetime.
        /// </summary>
        bool hasData=false;
        protected override void NetListener()
        {
            // Each key routes one reply type: handler Fun_60_N parses the reply to request
            // sub-command N, for N from 1 to 14.
            AppNet.main.addCMD("15361", Fun_60_1);
            AppNet.main.addCMD("15362", Fun_60_2);
            AppNet.main.addCMD("15363", Fun_60_3);
            AppNet.main.addCMD("15364", Fun_60_4);
            AppNet.main.addCMD("15365", Fun_60_5);
            AppNet.main.addCMD("15366", Fun_60_6);
            AppNet.main.addCMD("15367", Fun_60_7);
            AppNet.main.addCMD("15368", Fun_60_8);
            AppNet.main.addCMD("15369", Fun_60_9);
            AppNet.main.addCMD("15370", Fun_60_10);
            AppNet.main.addCMD("15371", Fun_60_11);
            AppNet.main.addCMD("15372", Fun_60_12);
            AppNet.main.addCMD("15373", Fun_60_13);
            AppNet.main.addCMD("15374", Fun_60_14);

            // Config loading and the map subscription run with listener setup, so MapUpdated
            // reacts to every later map update.
            Singleton<ZiFuMode>.Instance.InitConfig();
            Singleton<MapMode>.Instance.dataUpdated += MapUpdated;
         
        }

        /// <summary>Entering zifu's maps starts their part; entering another leaves zifu (its attack's rewards shown).</summary>
        private void MapUpdated(object sender, int code)
        {
            // Only enter-map updates matter; any other MapMode code is ignored.
            if (code != MapMode.UPDATE_ENTER_MAP) return;
            // The fight flag is tested first, so a map flagged as both fight and zifu takes the
            // fight path; every map that is neither, including ones unrelated to zifu, goes to
            // EnterCity.
            if (AppMap.Instance.mapParser.IsZiFuFight) OnEnterZiFuFightMap();
            else if (AppMap.Instance.mapParser.IsZiFuSelf) OnEnterZiFuMap();
            else EnterCity();
        }

        public void getZifuInfo()
        {
            // Sub-command 1 takes no arguments; Fun_60_1 stores its reply in ZiFuMode.
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_1(stream);
            AppNet.gameNet.send(stream, 60, 1);
        }

        void Fun_60_1(INetData data)
        {

            ZifuInfoMsg_60_1 zimsg = new ZifuInfoMsg_60_1();
            zimsg.read(data.GetMemoryStream());

            // A non-zero code means failure: the error is shown and ZiFuMode keeps its previous
            // info.
            if (zimsg.code != 0)
            {
                ErrorCodeManager.ShowError(zimsg.code);
            }
            else
                Singleton<ZiFuMode>.Instance.updateZiFuInfo(zimsg);
        }
        void Fun_60_2(INetData data)
        {
            ZifuStateMsg_60_2 zimsg = new ZifuStateMsg_60_2();
            zimsg.read(data.GetMemoryStream());

            // Unlike Fun_60_1, this state reply has no code check and is applied to ZiFuMode as
            // received.
            Singleton<ZiFuMode>.Instance.updateZiFuInfo(zimsg);
        }

        public void SendStartRefine(List<PTrumpSet> trumpList)
        {
            MemoryStream stream = new MemoryStream();
            // The trump set list becomes the refine request body; the reply is handled by
            // Fun_60_3.
            Module_60.write_60_3(stream, trumpList);
            AppNet.gameNet.send(stream, 60, 3);
        }
        void Fun_60_3(INetData data)
        {
            ZifuRefineMsg_60_3 msg = new ZifuRefineMsg_60_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // State is updated before the success notice, so the notice appears only once ZiFuMode
            // holds the new refine data.
            Singleton<ZiFuMode>.Instance.startRefineBack(msg);
            MessageManager.Show(LanguageManager.GetWord("ZiFuControl_100"), MessageManager.ShowType.NORMAL);
            
        }


        public void SendFinishRefine()
        {
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_4(stream);
            AppNet.gameNet.send(stream, 60, 4);
        }
        void Fun_60_4(INetData data)
        {
            ZifuFinishRefineMsg_60_4 msg = new ZifuFinishRefineMsg_60_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success ZiFuMode records the finished refine; on failure it is left untouched.
            Singleton<ZiFuMode>.Instance.finishRefineBack(msg);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        public void SendGetReward()
        {
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_5(stream);
            AppNet.gameNet.send(stream, 60, 5);
        }


        void Fun_60_5(INetData data)
        {
            ZifuGetRewardMsg_60_5 msg = new ZifuGetRewardMsg_60_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Exp and gold are queued only when positive, so a zero reward adds no entry.
            if (msg.expReward > 0)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(900023u, msg.expReward);
            }

            if (msg.goldReward > 0)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(900002u, msg.goldReward);
            }
            // The display has two stages. The first alert holds exp and gold. When the view
            // invokes CallBack, the goods list is queued as a second alert with its own title, and
            // CallBack is cleared so later alerts don't replay these goods.
            Singleton<CommonNewItemsAlertView>.Instance.CallBack = delegate
            {

                foreach (PKeyValue value in msg.goods)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(value.key, value.val);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("ZiFuControl_200"));
                Singleton<CommonNewItemsAlertView>.Instance.CallBack = null;
            };
            // CallBack is assigned before this addComplete, so it is in place whenever the view
            // acts on it; addComplete runs here even if neither exp nor gold was queued.
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("ZiFuControl_300"));
        }



        public void SendRefreshAward()
        {
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_6(stream);
            AppNet.gameNet.send(stream, 60, 6);
        }
        void Fun_60_6(INetData data)
        {
            ZifuRefreshPosMsg_60_6 msg = new ZifuRefreshPosMsg_60_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success ZiFuMode applies the refreshed positions; on failure it is unchanged.
            Singleton<ZiFuMode>.Instance.refreshFinish(msg);
        }


        public void SendUnLockHole(byte num)
        {
            MemoryStream stream = new MemoryStream();
            // num is written as a single byte. On success, Fun_60_7 adds the position list from
            // the reply to ZiFuMode, not num.
            Module_60.write_60_7(stream, num);
            AppNet.gameNet.send(stream, 60, 7);
        }
        void Fun_60_7(INetData data)
        {
            ZifuUnlockPosMsg_60_7 msg = new ZifuUnlockPosMsg_60_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.addZifuHole(msg.posList);
        }
        #region 紫府攻防

        public void RequestAttackList()
        {
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_8(stream);
            AppNet.gameNet.send(stream, 60, 8);
        }

        void Fun_60_8(INetData data)
        {
            ZifuAttackListMsg_60_8 msg = new ZifuAttackListMsg_60_8();
            msg.read(data.GetMemoryStream());
            // The attack list is applied without a code check.
            Singleton<ZiFuMode>.Instance.updateAttackListInfo(msg);
        }

        public void RequestRefreshAttackList()
        {
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_9(stream);
            AppNet.gameNet.send(stream, 60, 9);
        }

        void Fun_60_9(INetData data)
        {
            ZifuRefreshAttackListMsg_60_9 msg = new ZifuRefreshAttackListMsg_60_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.updateAttackList(msg);
        }

        public void RequestAttack(ulong roleId, List<PTrumpSet> trumpList)
        {
            MemoryStream stream = new MemoryStream();
            // roleId picks the target and trumpList is the attacking formation; on success
            // Fun_60_10 builds the enemy through createEnemyVo.
            Module_60.write_60_10(stream, roleId, trumpList);
            AppNet.gameNet.send(stream, 60, 10);
        }

        void Fun_60_10(INetData data)
        {
            ZifuAttackMsg_60_10 msg = new ZifuAttackMsg_60_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ZiFuMode>.Instance.createEnemyVo(msg);
        }


        public void sendAttackResult(byte result)//1成功 0失败
        {
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_11(stream, result);
            AppNet.gameNet.send(stream, 60, 11);

        }

        void Fun_60_11(INetData data)
        {
            ZifuAttackResultMsg_60_11 msg = new ZifuAttackResultMsg_60_11();
            msg.read(data.GetMemoryStream());
            // Any non-zero result counts as a win and zero as a loss. The fight helper is told
            // first, then the rewards are stored in ZiFuMode until the next map entry shows them.
            ZiFuFightHelpClass.Instance.fightResult(msg.result == 0 ? false : true);
            Singleton<ZiFuMode>.Instance.updateAttackAwards(msg.reward);
        }



        public void requestLog(ZiFuLogType type,byte page=1)
        {
            MemoryStream stream = new MemoryStream();
            // The enum is narrowed to a byte for sending; page is 1 when omitted.
            Module_60.write_60_12(stream, (byte)type,page);
            AppNet.gameNet.send(stream, 60, 12);
        }
        void Fun_60_12(INetData data)
        {
            ZifuLogInfoMsg_60_12 msg = new ZifuLogInfoMsg_60_12();
            msg.read(data.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.updateZifuLog(msg);
           
        }

        public void sendDefenseTips()
        {
            // The tip flag is cleared before sending and set back to true only by the sub-command
            // 13 reply, whose parsed content is otherwise unused.
            Singleton<ZiFuMode>.Instance.showDefenseTips = false;
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_13(stream);
            AppNet.gameNet.send(stream, 60, 13);
        }
        void Fun_60_13(INetData data)
        {
            ZifuLogStateMsg_60_13 msg = new ZifuLogStateMsg_60_13();
            msg.read(data.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.showDefenseTips = true;
        }
        #endregion
        /// <summary>
        /// 请求进入紫府
        /// </summary>
        public void RequestEnterZifuScene()
        {
            // Entering is a scene change, not a network request; an enter-map update that follows
            // is handled by MapUpdated. 96101 is also one of the two map ids
            // loadDanLuTextureCallBack accepts.
            Singleton<MapMode>.Instance.changeScene(96101);
        }
      
      public  void requestPetGroupData()
        {
            if (!hasData)
            {
                // Both formation types are requested together, and hasData is set at once without
                // waiting for replies, so a failed reply is never requested again here.
                Singleton<LingBaoGroupControl>.Instance.SendRequest38_14(TRUMP_GROUP_TYPE.ZiFuDefense);//获取防守阵型
                Singleton<LingBaoGroupControl>.Instance.SendRequest38_14(TRUMP_GROUP_TYPE.ZiFuAttack);//获取攻打阵型
                hasData = true;
            }
        }
        /// <summary>
        /// 进入紫府地图
        /// </summary>
        public void OnEnterZiFuMap()
        {
            // Rewards from the last attack are shown first, then cleared by passing an empty list,
            // so each reward set appears only once.
            if (Singleton<ZiFuMode>.Instance.ziFuAttackAwards.Count > 0)
            {
               
                foreach (PKeyValue value in Singleton<ZiFuMode>.Instance.ziFuAttackAwards)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(value.key, value.val);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("ZiFuControl_400"));
                Singleton<ZiFuMode>.Instance.updateAttackAwards(new List<PKeyValue>());
            }

            // The model load is asynchronous, so the info and formation requests go out without
            // waiting for it; the fight helper's exit runs last, after returning from a fight map.
            loadDanlu();
            getZifuInfo();//获取紫府信息
            requestPetGroupData();//请求紫府阵型

            ZiFuFightHelpClass.Instance.onExitFightMap();
        }
        /// <summary>
        /// 离开紫府
        /// </summary>
        public void EnterCity()
        {
            // This repeats the reward display of OnEnterZiFuMap, so rewards earned in a fight show
            // on whichever map is entered next.
            if (Singleton<ZiFuMode>.Instance.ziFuAttackAwards.Count > 0)
            {

                foreach (PKeyValue value in Singleton<ZiFuMode>.Instance.ziFuAttackAwards)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(value.key, value.val);
                }
                Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("ZiFuControl_400"));
                Singleton<ZiFuMode>.Instance.updateAttackAwards(new List<PKeyValue>());
            }
            // Leaving also ends any fight helper state.
            ZiFuFightHelpClass.Instance.onExitFightMap();
        }
        /// <summary>
        /// 进入紫府战斗地图
        /// </summary>
        public void OnEnterZiFuFightMap()
        {
            // The fight map gets the same model; StartFight runs without waiting for the load to
            // finish.
            loadDanlu();
            ZiFuFightHelpClass.Instance.StartFight();//创建

        }

        /// <summary>
        /// The model instance placed under Map/Stages, null until a load completes on an accepted
        /// map. Unity's overloaded equality treats a destroyed GameObject as null, so loadDanlu
        /// loads again after the object is destroyed.
        /// </summary>
        public GameObject danluGo;
        string mapFileName = "Model/Goods/DanLu.assetbundle";
        /// <summary>
        /// True while a load is in flight; it blocks duplicate loads from quick successive map
        /// entries.
        /// </summary>
        bool isloadingDanlu = false;
       private void loadDanlu()
        {
            if (!isloadingDanlu)
            {
                if (danluGo == null)
                {
                    isloadingDanlu = true;
                    AssetManager.Instance.LoadAsset<GameObject>(mapFileName, loadDanLuTextureCallBack);
                }
            }
        }

      private void loadDanLuTextureCallBack(GameObject go)
       {
           // The flag is cleared first, so a load that finishes on another map still allows a
           // later attempt.
           isloadingDanlu = false;
           // The model is attached only when the player is still on one of the two map ids;
           // otherwise danluGo stays null and the next loadDanlu starts a new load.
           if (MeVo.instance.mapId == 96102u || MeVo.instance.mapId == 96101u)
           {
               danluGo = NGUITools.AddChild(GameObject.Find("Map/Stages"), go);
               CommonEffectControler.DoGameObject(danluGo, mapFileName);
               // A fixed rotation and position relative to the Stages parent; both are local
               // values, so they depend on that parent's transform.
               danluGo.transform.localRotation = Quaternion.Euler(30f, 315f, 0f);
               danluGo.transform.localPosition = new Vector3(13.75f, 0, 17.6f);
               // Once the model exists, the tips view is told to call its followTopInfoUi.
               Singleton<ZiFuCopyTipsView>.Instance.followTopInfoUi();
           }
       }
        #region 购买可攻击次数
        public void BuyAttackNum()
        {
            MemoryStream stream = new MemoryStream();
            Module_60.write_60_14(stream);
            AppNet.gameNet.send(stream, 60, 14);
        }

        void Fun_60_14(INetData data)
        {
            ZifuBuyAttackNumMsg_60_14 msg = new ZifuBuyAttackNumMsg_60_14();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only attackMax changes. The cached zifuInfo is then passed back through
            // updateZiFuInfo, the same entry point used for server info.
            Singleton<ZiFuMode>.Instance.zifuInfo.attackMax = msg.attackMax;
            Singleton<ZiFuMode>.Instance.updateZiFuInfo(Singleton<ZiFuMode>.Instance.zifuInfo);
        }

        #endregion

    }
}
