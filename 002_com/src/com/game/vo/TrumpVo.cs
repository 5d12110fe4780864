/*
 * Holds a battle companion's role data, linked to its owning player and display. Assigning pTrump
 * rebuilds the normal skill list, then recalculates all properties and the combat power from this
 * object. Setting CurHp pushes health events to listeners and lets the controller react to damage
 * or recovery.
 */
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.u3d.bases.debug;
using Proto;
using com.game.data;
using UnityEngine;
using com.game.vo;
using Com.Game.Module.Trump;
using com.game.manager;

namespace com.game.vo
{
	[Serializable]
	public class TrumpVo : BaseRoleVo
	{
		private SysTrumpVo           _sysTrump;
		private PCustomDataType.PTrump _pTrump;
		private uint                 _talentSkill;
		public PlayerVo              MasterVo;
		public PlayerDisplay         MasterDisplay;
		private List<TrumpNormalSkillVo> _normalskillList;
		public float critRatio = 1.0f;//暴击伤害比例
		public int critType = 0; //暴击类型
		public int attackByHurt = 0; //攻击附加伤害
		public int attackByHurtPer = 0; //攻击附加伤害意志上限百分比
		public int poisonHurt = 0;
		public uint addMasterMpRecover = 0;
		
		public byte group;
		public byte set;
		public Dictionary<int, List<Com.Game.Module.Trump.TrumpSpecialEffectVo>> trumpSpecialEffects = new Dictionary<int, List<Com.Game.Module.Trump.TrumpSpecialEffectVo>>();


		/// <summary>
		/// 所有属性
		/// </summary>
		public Dictionary<PropertyConst, int> propertyDic { get; private set; }

		/// <summary>
		/// Keeps only the low 32 bits, so 0x100000005 becomes 5.
		/// </summary>
		public static uint long2int(ulong id)
		{
			return (uint) id;
		}

		public override uint CurHp
		{
			get
			{
				return base.CurHp;
			}
			set
			{
				// When the health is unchanged it returns early, so no events or controller checks
				// fire.
				if (value == CurHp) {
					return;
				}
				base.CurHp = value;

				//自己战魂
				if(MasterVo!=null&&MeVo.instance.Id==MasterVo.Id)
				{
					MeVo.instance.DataUpdate(MeVo.DataMyPetHpUpdate);
				}

				// Skipped on map type 1 and for companions with no owner; the local player's own
				// companion sends this event only while IsZiFuFight is set.
				if (AppMap.Instance.mapParser.MapVo != null && AppMap.Instance.mapParser.MapVo.type != 1 && MasterVo != null) {
					if (MeVo.instance.Id != MasterVo.Id || AppMap.Instance.mapParser.IsZiFuFight) {
						DataUpdate(DATA_HP_UPDATE);
					}
				}

				if (Controller != null) {
					// Passes lost health in ten-thousandths of max Hp: Hp 2000 and CurHp 1500 give
					// 500*10000/2000 = 2500.
					Controller.trumpSkillController.CheckAddAttackByHurt((uint)(((float)(Hp - CurHp)) * 10000f / (float)Hp ));
					// In state 11 with health above zero, it restores the idle animation, the foot
					// shadow and the surrounding skill effect.
					if(Controller.ACTControler.State == 11 && CurHp > 0)
					{
						Controller.ACTControler.SetImmediately("idel");
						Controller.Me.ShowFootShadow(true);
						Controller.trumpSkillController.AddAroundSkillEffect();
					}
				}

			}
		}

		public uint trumpId
		{
			get { return pTrump.trumpId; }
		}

		public uint talentSkill
		{
			get { return pTrump.talentSkill; }
		}

		public uint fight { get; set; }

		public PCustomDataType.PTrump pTrump
		{
			get
			{
				return _pTrump;
			}
			set
			{
				_pTrump = value;
				// The skill list is rebuilt before the property and fight calculations, which both
				// receive this object.
				_normalskillList = TrumpLogic.CreateTrumpNormalSkillList(_pTrump);
				propertyDic = Com.Game.Module.Trump.TrumpLogic.calcTrumpAllProperty(this);
				// A positive server-sent fightPoint wins; zero falls back to the local
				// calculation.
				fight = pTrump.fightPoint > 0 ? pTrump.fightPoint : Com.Game.Module.Trump.TrumpLogic.GetFight(this);
			}
		}

		public List<TrumpNormalSkillVo> normalSkillList
		{
			get { return _normalskillList; }
		}
		
		public SysTrumpVo SysTrump
		{
			get
			{
				// trumpId reads pTrump, so pTrump must be assigned before the first read.
				if (_sysTrump == null) {
					_sysTrump = BaseDataMgr.instance.GetSysTrump(trumpId);
				}
				return _sysTrump;
			}
		}
		
		public void setUnEmbedMarks(ushort markId)
		{
			if (pTrump == null) {
				return;
			}
			pTrump.callMark = markId;
		}

	}
}
