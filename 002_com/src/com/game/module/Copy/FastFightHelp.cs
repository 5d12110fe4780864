/*
 * Runs a dungeon sweep only after VIP, stamina and item checks pass, and asks the player to
 * confirm paying diamonds to reset a stage's entry count. FastFightJudge stores the stage id,
 * count and button in this singleton, so the callbacks (buyVigourFastFight, the diamond confirm
 * and the reset confirm) take no arguments. Each failed check opens a dialog and returns. The
 * sweep request is sent only from fastFight, either directly or after the diamond confirm. Because
 * these values are shared, a newer call overwrites what a pending dialog will use.
 */
using Assets.Scripts.com.game.module.VIP;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.consts;

namespace Com.Game.Module.Copy
{
    /** 副本快速战斗辅助类* */
    public class FastFightHelp : Singleton<FastFightHelp>
    {
        /** 缓存快速战斗的数量 **/
        private int fightCountTemp;
        /** 缓存点击的按钮 **/
        private Button curFastFightBtn;
		/** 缓存副本Id **/
		private uint copyId;

		public FastFightHelp() { }

        /** 开始快速战斗 **/
        public void FastFightJudge(uint copyId, int fightCount, Button btn = null)
        {
			// Stored before any check, so that a later buyVigourFastFight or diamond confirm
			// reuses this stage.
			this.copyId = copyId;
            int fightVigour = BaseDataMgr.instance.GetMapVo(copyId).withhold_vigour;
            fightCountTemp = fightCount;
            curFastFightBtn = btn;

            int needVip;

            //检查副本快速战斗所需VIP等级
            if (fightCount == 1)
            {
                needVip = BaseDataMgr.instance.GetVIPLowestGrade((int)vip_func_type.COPY_FAST_COMBAT);
                if (MeVo.instance.vip < needVip)
                {
                    Singleton<VIPControl>.Instance.OpenVipConfirm(needVip);
                    return;
                }
            }
            //检查扫荡多次所需VIP等级
            if (fightCount > 1)
            {
                needVip = BaseDataMgr.instance.GetVIPLowestGrade((int)vip_func_type.COPY_FAST_COMBAT_10);
                if (MeVo.instance.vip < needVip)
                {
                    Singleton<VIPControl>.Instance.OpenVipConfirm(needVip);
                    return;
                }
            }

            // Stamina must cover every run at once: withhold_vigour 6 and fightCount 3 need at
            // least 18.
            if (MeVo.instance.vigour < fightVigour * fightCountTemp)
            {
                Singleton<RoleControl>.Instance.OpenBuyVigourTips(RoleMode.BuyVigourFrom.FAST_FIGHT);
                return;
            }

            // A shortfall of item 100002 leads to a diamond offer, not a refusal: with 3 runs and
            // 1 held, openDiamSD(2) is called.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(GoodsConst.SD_GOODS_ID) < fightCountTemp)
            {
                openDiamSD(fightCountTemp - Singleton<GoodsMode>.Instance.getGoodsCountInBag(GoodsConst.SD_GOODS_ID));
            }
            else
            {
                fastFight();
            }
        }

        /// <summary>
        /// Repeats the whole check chain with the cached values, so the VIP, stamina and item
        /// checks run again.
        /// </summary>
        public void buyVigourFastFight()
        {
            FastFightJudge(copyId, fightCountTemp, curFastFightBtn);
        }

        private void fastFight()
        {
            if (curFastFightBtn != null)
            {
                Singleton<WaitingView>.Instance.DelayOpenView(curFastFightBtn);
            }

            Singleton<CopyPointMode>.Instance.fightNum = fightCountTemp;

            // The count is cast to a byte for the request, so it is expected to stay below 256.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(copyId, (byte)fightCountTemp);
        }

        private void openDiamSD(int count)
        {
            string str;
            int[] arrDiam;
            ConfirmMgr confirmMgr = ConfirmMgr.Instance;
            arrDiam = StringUtils.GetStringToInt(BaseDataMgr.instance.GetSysPriceVos(1100).diam);
            // Only the first price entry is used, multiplied by the shortfall: a unit price of 10
            // and a shortfall of 2 give 20.
            int needDiam = arrDiam[0] * count;
            string goodsName = BaseDataMgr.instance.getGoodsVo(GoodsConst.SD_GOODS_ID).name;
            str = string.Format(LanguageManager.GetWord("FastFightView_700"), goodsName, needDiam);
            confirmMgr.ShowCommonAlert2(str, "DAMIN_SD", diamSDCallBack, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        /** 扫荡钻石购买确认**/
        private void diamSDCallBack()
        {
            // Sends the sweep with the cached count; VIP and stamina are not checked again here.
            fastFight();
        }

        ///////////////////////////////副本重置////////////////////////////////////////////////////////////////////
        public void ResetCopyCount(PDungeonMapInfo copyPointData)
        {
            if (copyPointData == null)
            {
                return;
            }
		    copyId = copyPointData.mapid;
            int resetCount = copyPointData.resetCount;
            int[] arrPrice = StringUtils.GetStringToInt(BaseDataMgr.instance.GetSysPriceVos(1101).diam);
            // The price list is indexed by how many resets were already done, so each further
            // reset reads the next entry.
            int diamNeeded = arrPrice[resetCount];
            string[] str = { MeVo.instance.DiamNeedForVigour.ToString(), "120" };
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FastFightView_800") + diamNeeded.ToString() + LanguageManager.GetWord("FastFightView_900"), "RESET_COPY_COUNT",
                                                 resetCopyCountCallback, LanguageManager.GetWord("ConfirmView.BuyVigourButton"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void resetCopyCountCallback()
        {
            Singleton<CopyPointMode>.Instance.ResetCopyCount(copyId);
        }
    }
}
