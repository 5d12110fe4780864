/*
 * Holds the VIP state that VIPControl fills in, and notifies listeners with UPDATE_VIP_INFO when
 * UpdateVipInfo is called.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPModel : BaseMode<VIPModel>
    {
        public const int UPDATE_VIP_INFO = 1;

        public List<byte> awardState = new List<byte>();    //领取奖励状态

        public VIPModel()
        {
        }

        public uint vipLevel { get; set; }              //vip等级

        public uint exp { get; set; }                   //升级到这个等级还需要多少经验

        public override bool ShowTips
        {
            get
            {
                // True while fewer rewards are claimed than the VIP level; with vip 5 and three
                // levels in awardState it is true.
                return this.awardState.Count < MeVo.instance.vip;
            }
        }

        public void UpdateVipInfo()
        {
            DataUpdate(UPDATE_VIP_INFO);
        }
    }
}
