/*
 * Keeps the client-side state of the player's state level and its reward tiers, and builds and
 * tracks a scaled copy of the player that serves as the opponent on a special boss map. Pushed
 * updates enter through the two updateLevelInfo overloads and updateLevelReward. Each one patches
 * typeInfoList, recomputes the tip flag from it, then raises its own DataUpdate message for
 * listeners. createDevilMeVo must run before devilMeHpChange. devilMeHpChange reads the copy's hit
 * points, turns them into bar figures for the view and asks StateLevelControl to report success
 * once they reach zero.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using PCustomDataType;
using UnityEngine;
using Random = System.Random;

namespace Assets.Scripts.com.game.module.StateLevel
{
    using global::com.game.module.test;

    using global::com.game.vo;

    public class StateLevelModel : BaseMode<StateLevelModel>
    {
        //====红点提示相关====
        private bool _ShowTips;
        /// <summary>
        /// True when any tier in typeInfoList passes StateLevelView.checkIsCanGet; it is only
        /// recomputed inside the UpdateTips overloads.
        /// </summary>
        public override bool ShowTips { get { return _ShowTips; }}

        /// <summary>
        /// Message ids passed to DataUpdate so listeners can tell which update happened: full info,
        /// one tier, one reward state, or a hit point change of the copy.
        /// </summary>
        public readonly int MSG_GET_LEVEL_INFO = 1;
        public readonly int MSG_UPDATE_LEVEL_INFO = 2;
        public readonly int MSG_GET_LEVEL_REWARD = 3;
        public readonly int MSG_DEVILME_CHANGE = 4;

        /// <summary>
        /// Highest level id seen so far; zero means no level info has arrived yet.
        /// </summary>
        private uint _oldLevelId;
        public uint stateLevelId;//化身id
        public byte currentRewardState;//当前领取档位状态
        public byte currentRewardType;//当前领取档位类型
        public PLevelType currentLevelTypeInfo;//当前可领取档位档位信息
        public bool needOpenUpView = false;//是否要飘出面板

        /// <summary>
        /// The full update replaces this list outright; the single-tier updates edit its entries in
        /// place, matching on type.
        /// </summary>
        public List<PLevelType> typeInfoList = new List<PLevelType>();

        //====渡劫相关
        public float testAttrRatio = 0.9f;//scene参数  魔身属性比例

        private PlayerVo _devilMeVo;//对战魔身属性
        public PlayerVo DevilMeVo { get { return _devilMeVo; } set { _devilMeVo = value; } }

        /// <summary>
        /// A separate object filled with the same starting values as _devilMeVo, so edits made to
        /// the combat copy leave it as it was.
        /// </summary>
        private PlayerVo _devilMeBaseAttrVo;//原始魔身属性
        public PlayerVo DevilMeBaseAttrVo { get { return _devilMeBaseAttrVo; } }

        /// <summary>
        /// Hit point value from the previous update, used to work out PreviousHpRate for the
        /// trailing part of the bar.
        /// </summary>
        public uint previousHp;//记录魔身血量
        public float CurrentHpRate;//当前血量百分比
        public string HpString;//魔身血量字符串
        public float PreviousHpRate;//之前血量百分比
        public int LeftCount;//剩余层数

        public StateLevelModel()
        {
        }

        /// <summary>
        /// On the first call _oldLevelId is seeded with id, so the popup flag is not raised. After
        /// that only a strictly larger id sets needOpenUpView: old 5 and new 6 raise it, while a
        /// lower id leaves both the flag and _oldLevelId unchanged. needOpenUpView is never cleared
        /// here.
        /// </summary>
        public void updateLevelInfo(uint id,List<PLevelType> list)//请求自己化身信息成功后推送的更新数据
        {
            stateLevelId = id;//复活化身会和当前化身不一致
            typeInfoList = list;

            if (_oldLevelId == 0)
            {
                _oldLevelId = id;
            }

            if (id > _oldLevelId) {
                _oldLevelId = id;
                needOpenUpView = true;
            }
            this.UpdateTips();

            this.DataUpdate(MSG_GET_LEVEL_INFO);
        }

        public void updateLevelInfo(PLevelType typeInfo)//官方推送的单个档位更新
        {
            // The pushed tier is kept as-is here, and its value is also merged into the matching
            // list entry by UpdateTips.
            currentLevelTypeInfo = typeInfo;
            this.UpdateTips(typeInfo);

            DataUpdate(MSG_UPDATE_LEVEL_INFO);
        }

        public void updateLevelReward(byte state, byte type)//更新单个档位领取状态
        {
            // The latest state and type are kept for listeners, and the state is also written into
            // the matching list entry by UpdateTips.
            currentRewardState = state;
            currentRewardType = type;

            this.UpdateTips(state, type);

            this.DataUpdate(MSG_GET_LEVEL_REWARD);
        }

        public string getLevelName()
        {
            string name = string.Empty;
            SysLevelVo levelVo = BaseDataMgr.instance.GetDataById<SysLevelVo>(stateLevelId);
            if (levelVo != null)
                name = levelVo.lvl_name;

            return name;
        }

        /// <summary>
        /// Only the first entry with a matching type is changed. If none matches, the list is left
        /// alone but the tip flag is still recomputed.
        /// </summary>
        private void UpdateTips(byte state, byte type) 
        {
            foreach (PLevelType type1 in this.typeInfoList)
            {
                if (type1.type == type)
                {
                    type1.state = state;
                    break;
                }
            }

            this.UpdateTips();
        }

        /// <summary>
        /// Copies only value from the pushed tier; the entry's state stays as it was in the list.
        /// </summary>
        private void UpdateTips(PLevelType typeInfo) 
        {
            foreach (PLevelType type1 in this.typeInfoList)
            {
                if (type1.type == typeInfo.type)
                {
                    type1.type = typeInfo.type;
                    type1.value = typeInfo.value;
                    break;
                }
            }

            this.UpdateTips();
        }

        /// <summary>
        /// Stops at the first tier that can be claimed, so the flag ends true if any tier can be
        /// claimed. It ends false if none can or the list is empty.
        /// </summary>
        private void UpdateTips()
        {
            this._ShowTips = false;
            foreach (var info in typeInfoList)
            {
                this._ShowTips = StateLevelView.checkIsCanGet(info);
                if (this._ShowTips) return;
            }
        }

        /// <summary>
        /// True only for maps of type ENMT_JingYingBoss whose subtype is ENBCT_Divine or
        /// ENBCT_Devil; a map id with no config gives false.
        /// </summary>
        public bool isDujieCopy(uint mapId) {
            SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(mapId);
            if (mapVo == null) {
                return false;
            }
            
            if (mapVo.type == (uint)eMapType.ENMT_JingYingBoss) {
                if (mapVo.subtype == (uint)eBossCopyType.ENBCT_Divine || mapVo.subtype == (uint)eBossCopyType.ENBCT_Devil) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null list gives false, but an empty list gives true, since the loop then finds no tier
        /// with state 0.
        /// </summary>
        public bool isAwardAllGet() {//判断渡劫礼包领取状态
            if (typeInfoList == null) {
                return false;
            }

            foreach (PLevelType info in typeInfoList) {
                if (info.state == 0) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The level and map lookups only gate the result. If either config entry is missing the
        /// answer is false; otherwise it is whatever isAwardAllGet returns.
        /// </summary>
        public bool isDujieStatu() {//判断是否是渡劫状态
            SysLevelVo levelVo = BaseDataMgr.instance.GetDataById<SysLevelVo>(stateLevelId);
            if (levelVo == null) {
                return false;
            }

            SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)levelVo.map);
            if (mapVo == null) {
                return false;
            }

            return isAwardAllGet();
        }

        #region 进入渡劫地图前----------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Both objects get the player's identity and looks unchanged. Combat stats are scaled by
        /// testAttrRatio and truncated by the integer cast: Hp 1000 at 0.9 gives 900, and Att 15
        /// gives 13. Current hit points and mana start full. The combat copy is returned and also
        /// kept in _devilMeVo.
        /// </summary>
        public PlayerVo createDevilMeVo() {//渡劫地图：使用我的属性构建魔身属性
            _devilMeVo = new PlayerVo();
            _devilMeBaseAttrVo = new PlayerVo();

            float ratio = testAttrRatio;

            ulong id = MeVo.instance.Id;//与其有关的离开队伍或退出地图的操作将失效
            // Player id plus one gives the copy an id that differs from the player's own.
            id++;//使用玩家 id +1 作为 魔身 id
            _devilMeBaseAttrVo.Id = _devilMeVo.Id = id;
            string name = LanguageManager.GetWord("StateLevelModel_100");
            _devilMeBaseAttrVo.Name = _devilMeVo.Name = name;

            _devilMeBaseAttrVo.job = _devilMeVo.job = MeVo.instance.job;
            _devilMeBaseAttrVo.sex = _devilMeVo.sex = MeVo.instance.sex;
            _devilMeBaseAttrVo.Level = _devilMeVo.Level = MeVo.instance.Level;

            _devilMeBaseAttrVo.WeaponId = _devilMeVo.WeaponId = MeVo.instance.WeaponId;
            _devilMeBaseAttrVo.fashionId = _devilMeVo.fashionId = MeVo.instance.fashionId;
            _devilMeBaseAttrVo.WingId = _devilMeVo.WingId = MeVo.instance.WingId;

            _devilMeBaseAttrVo.WeaponStar = _devilMeVo.WeaponStar = MeVo.instance.WeaponStar;
            _devilMeBaseAttrVo.FashionStar = _devilMeVo.FashionStar = MeVo.instance.FashionStar;
            _devilMeBaseAttrVo.WingStar = _devilMeVo.WingStar = MeVo.instance.WingStar;
            this._devilMeBaseAttrVo.fightCamp = this._devilMeVo.fightCamp = 2;
            _devilMeBaseAttrVo.Hp = _devilMeVo.Hp = (uint)(MeVo.instance.Hp * ratio);
            _devilMeBaseAttrVo.Mp = _devilMeVo.Mp = (uint)(MeVo.instance.Mp * ratio);
            _devilMeBaseAttrVo.CurHp = _devilMeVo.CurHp = _devilMeVo.Hp;
            _devilMeBaseAttrVo.CurMp = _devilMeVo.CurMp = _devilMeVo.Mp;
            // previousHp starts at full health, matching CurHp.
            this.previousHp = _devilMeBaseAttrVo.CurHp = this._devilMeVo.CurHp;
            _devilMeBaseAttrVo.Att = _devilMeVo.Att = (uint)(MeVo.instance.Att * ratio);
            _devilMeBaseAttrVo.Def = _devilMeVo.Def = (uint)(MeVo.instance.Def * ratio);
            _devilMeBaseAttrVo.Hit = _devilMeVo.Hit = (uint)(MeVo.instance.Hit * ratio);
            _devilMeBaseAttrVo.Dodge = _devilMeVo.Dodge = (int)(MeVo.instance.Dodge * ratio);
            _devilMeBaseAttrVo.Crit = _devilMeVo.Crit = (uint)(MeVo.instance.Crit * ratio);
            _devilMeBaseAttrVo.Flex = _devilMeVo.Flex = (uint)(MeVo.instance.Flex * ratio);

            _devilMeBaseAttrVo.HurtRe = _devilMeVo.HurtRe = (uint)(MeVo.instance.HurtRe * ratio);
            _devilMeBaseAttrVo.DefRe = _devilMeVo.DefRe = (uint)(MeVo.instance.DefRe * ratio);
            _devilMeBaseAttrVo.Hurt = _devilMeVo.Hurt = (uint)(MeVo.instance.Hurt * ratio);

            _devilMeBaseAttrVo.AttGold = _devilMeVo.AttGold = (uint)(MeVo.instance.AttGold * ratio);
            _devilMeBaseAttrVo.AttWood = _devilMeVo.AttWood = (uint)(MeVo.instance.AttWood * ratio);
            _devilMeBaseAttrVo.AttWater = _devilMeVo.AttWater = (uint)(MeVo.instance.AttWater * ratio);
            _devilMeBaseAttrVo.AttFire = _devilMeVo.AttFire = (uint)(MeVo.instance.AttFire * ratio);
            _devilMeBaseAttrVo.AttEarth = _devilMeVo.AttEarth = (uint)(MeVo.instance.AttEarth * ratio);

            _devilMeBaseAttrVo.DefGold = _devilMeVo.DefGold = (uint)(MeVo.instance.DefGold * ratio);
            _devilMeBaseAttrVo.DefWood = _devilMeVo.DefWood = (uint)(MeVo.instance.DefWood * ratio);
            _devilMeBaseAttrVo.DefWater = _devilMeVo.DefWater = (uint)(MeVo.instance.DefWater * ratio);
            _devilMeBaseAttrVo.DefFire = _devilMeVo.DefFire = (uint)(MeVo.instance.DefFire * ratio);
            _devilMeBaseAttrVo.DefEarth = _devilMeVo.DefEarth = (uint)(MeVo.instance.DefEarth * ratio);

            _devilMeBaseAttrVo.Speed = _devilMeVo.Speed = (uint)(MeVo.instance.Speed * ratio);
            _devilMeBaseAttrVo.AttSpeed = _devilMeVo.AttSpeed = (uint)(MeVo.instance.AttSpeed * ratio);

            _devilMeBaseAttrVo.HurtRatioGold = _devilMeVo.HurtRatioGold = (uint)(MeVo.instance.HurtRatioGold * ratio);
            _devilMeBaseAttrVo.HurtRatioWood = _devilMeVo.HurtRatioWood = (uint)(MeVo.instance.HurtRatioWood * ratio);
            _devilMeBaseAttrVo.HurtRatioWater = _devilMeVo.HurtRatioWater = (uint)(MeVo.instance.HurtRatioWater * ratio);
            _devilMeBaseAttrVo.HurtRatioFire = _devilMeVo.HurtRatioFire = (uint)(MeVo.instance.HurtRatioFire * ratio);
            _devilMeBaseAttrVo.HurtRatioEarth = _devilMeVo.HurtRatioEarth = (uint)(MeVo.instance.HurtRatioEarth * ratio);

            _devilMeBaseAttrVo.titleList = _devilMeVo.titleList = MeVo.instance.titleList;

            // Each object gets its own SetSkillList call from the player's skills.
            _devilMeVo.SetSkillList(MeVo.instance.skills);
            _devilMeBaseAttrVo.SetSkillList(MeVo.instance.skills);

            return _devilMeVo;
        }

        #endregion

        #region 渡劫地图后

        /// <summary>
        /// _devilMeVo must already be set by createDevilMeVo or the DevilMeVo setter. With multiple
        /// at 1 the bar is one segment equal to max Hp. For example, max 900, current 450 and
        /// previous 600 give leftCount 1, CurrentHpRate 0.5, PreviousHpRate about 0.667 and
        /// HpString "450/900".
        /// </summary>
        public void devilMeHpChange(uint _previousHp) {//渡劫地图：更新魔身血条显示
            this.previousHp = _previousHp;

            uint currentHp = _devilMeVo.Hp;
            uint curHp = _devilMeVo.CurHp;

            //血条条数
            int multiple = 1;//增大条数
            // A larger multiple splits max Hp into more segments, and CeilToInt makes the segments
            // cover all of it: 1000 over 3 gives 334.
            int singleHp = Mathf.CeilToInt((float)currentHp / multiple);
            // leftCount counts whole segments first, and the check below adds one for a partly
            // filled segment.
            int leftCount = (int)curHp / singleHp;//剩余n格
            int left = (int)(curHp % singleHp);//剩余格首格血量
            int preLeft = (int)(previousHp % singleHp);
            if(left != 0)
                leftCount++;

            string hpString = curHp + "/" + currentHp;
            float currentHpRate = (float)left / singleHp;
            float previousHpRate = (float)preLeft / singleHp;
            // At exactly full Hp the remainder is 0, so the rate would read as empty; these checks
            // force a full bar instead.
            if(curHp == currentHp)
                currentHpRate = 1;
            if (previousHp == currentHp)
                previousHpRate = 1;

            HpString = hpString;
            PreviousHpRate = previousHpRate;
            CurrentHpRate = currentHpRate;
            LeftCount = leftCount;

            // Listeners get MSG_DEVILME_CHANGE before the success request, so the bar shows the
            // final values even when the fight ends here.
            this.DataUpdate(MSG_DEVILME_CHANGE);

            // curHp is unsigned, so this fires only when it is exactly zero. The request passes
            // the player's current map id.
            if (curHp <= 0)//策划需求-模拟对战，魔身被击败视为挑战成功，直接退出地图
            {
                Singleton<StateLevelControl>.Instance.requestDujieSucced(MeVo.instance.mapId);
            }
        }

        #endregion
    }
}
