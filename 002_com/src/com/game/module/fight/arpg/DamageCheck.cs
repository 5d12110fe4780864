/*
 * The fight rules: whether a skill reaches a target (its cover, a box cover_height long and
 * cover_width wide in front of the caster, in thousandths of a unit, or mon_spacing around it),
 * who is an enemy of whom (players and their pets by fight camp, monsters of camp 1 on the
 * players' side), the hurt of a hit (attack times the skill's rate plus its fixed part, less the
 * defence; doubled by a crit) and its result on the target, with the goods a hurt monster drops
 * and the hurt counted in the damage statistics (DamageInfoView).
 */
using com.game.data;
using com.game.module.DamageInfo;
using com.game.module.fight.vo;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.fight.arpg
{
    public class DamageCheck
    {
        public static DamageCheck Instance = new DamageCheck();

        public bool IsSkillCovered(Damage damage, Transform self, ActionDisplay target, bool inFront = false)
        {
            if (damage == null || damage.skillVo == null || target == null || target.GoBase == null)
                return false;
            Vector3 offset = target.GoBase.transform.position - self.position;
            offset.y = 0;
            float length = Mathf.Max(damage.skillVo.cover_height, damage.skillVo.mon_spacing) * 0.001f;
            float width = damage.skillVo.cover_width * 0.001f;
            float forward = Vector3.Dot(offset, self.forward);
            if (inFront && forward < 0)
                return false;
            if (width <= 0)
                return offset.magnitude <= length;
            float side = Mathf.Abs(Vector3.Dot(offset, self.right));
            return offset.magnitude <= length || (forward >= 0 && forward <= length && side <= width / 2);
        }

        public void LookAt(Transform self, ActionDisplay target)
        {
            Vector3 pos = target.GoBase.transform.position;
            pos.y = self.position.y;
            self.LookAt(pos);
        }

        public bool IsEnemy(ActionDisplay a, ActionDisplay b)
        {
            return Camp(a) != Camp(b);
        }

        private int Camp(ActionDisplay display)
        {
            DisplayVo vo = display.GetVo();
            if (vo is TrumpVo && ((TrumpVo)vo).MasterVo != null)
                vo = ((TrumpVo)vo).MasterVo;
            if (vo is PlayerVo)
                return ((PlayerVo)vo).fightCamp;
            MonsterVo monster = vo as MonsterVo;
            return monster != null && monster.MonsterVO.camp == 1 ? MeVo.instance.fightCamp : -1;
        }

        /// <summary>
        /// One hit of a skill from attacker on enemy: a dodge, or the hurt taken off its health.
        /// </summary>
        public void DoDamage(Damage damage, ActionDisplay attacker, ActionDisplay enemy)
        {
            BaseRoleVo attVo = attacker.GetMeVoByType<BaseRoleVo>();
            BaseRoleVo enemyVo = enemy.GetMeVoByType<BaseRoleVo>();
            if (enemyVo.CurHp == 0 || enemyVo.IsUnbeatable)
                return;
            if (damage.enemyList != null)
                damage.enemyList.Add(enemyVo.Id);
            SetPetTargets(attacker, enemy);
            if (Random.Range(0, 10000) < enemyVo.Dodge - (int)attVo.Hit)
            {
                enemy.Controller.AiController.AddHudView(true, false, false, 0, (int)enemyVo.CurHp, Color.white);
                return;
            }
            float rate = damage.skillVo.data_per > 0 ? damage.skillVo.data_per / 10000f : 1f;
            int hurt = Mathf.Max(1, (int)(attVo.Att * rate) + damage.skillVo.data_fixed - (int)enemyVo.Def);
            bool crit = !attVo.IsNoCri() && Random.Range(0, 10000) < (int)attVo.Crit - (int)enemyVo.Flex;
            if (crit)
                hurt *= 2;
            LookAt(enemy.GoBase.transform, attacker);
            CacheDamageVo record = DamageRecord(attVo);
            if (record != null)
                record.DamageNomal += hurt;
            if (hurt >= enemyVo.CurHp)
            {
                OtherDead(enemyVo, enemy, attacker.GoBase.transform, enemyVo.CurHp, damage);
            }
            else
            {
                OtherReduceHp(enemyVo, enemy, attacker.GoBase.transform, (uint)hurt, enemyVo.CurHp);
            }
            enemy.Controller.AiController.AddHudView(false, crit, false, hurt, (int)enemyVo.CurHp, crit ? Color.red : Color.yellow);
            MonsterAiController monsterAi = enemy.Controller.AiController as MonsterAiController;
            if (monsterAi != null)
                monsterAi.CheckHurtDrop();
        }

        /// <summary>
        /// Whom the players' fighting pets fight (PetAiController): whoever hits their master (attackMasterDisplay) or one
        /// of them (attackPetDisplay), and whom their master hits (masterAttackDisplay).
        /// </summary>
        private void SetPetTargets(ActionDisplay attacker, ActionDisplay enemy)
        {
            PlayerDisplay master = attacker as PlayerDisplay;
            if (master != null)
                master.PetList.ForEach(pet => pet.masterAttackDisplay = enemy);
            TrumpVo trump = enemy.GetVo() as TrumpVo;
            master = trump != null ? trump.MasterDisplay : enemy as PlayerDisplay;
            if (master != null)
                master.PetList.ForEach(pet => { if (trump != null) pet.attackPetDisplay = attacker; else pet.attackMasterDisplay = attacker; });
        }

        /// <summary>
        /// The damage statistics' record of my hits (0) or an enemy player's (3), or of the player's pet (1, 4); none for a monster or a player of my camp.
        /// </summary>
        private CacheDamageVo DamageRecord(BaseRoleVo vo)
        {
            TrumpVo trump = vo as TrumpVo;
            PlayerVo master = trump != null ? trump.MasterVo : vo as PlayerVo;
            bool mine = master != null && master.Id == MeVo.instance.Id;
            if (master == null || (!mine && master.fightCamp == MeVo.instance.fightCamp))
                return null;
            CacheDamageVo record = DamageInfoView.DamageVos[(mine ? 0 : 3) + (trump != null ? 1 : 0)];
            record.Name = vo.Name;
            return record;
        }

        public void OtherDead(BaseRoleVo vo, ActionDisplay display, Transform attacker, uint hurt, Damage damage)
        {
            vo.CurHp = 0;
            ActionVo death = new ActionVo();
            death.ActionType = "death";
            if (attacker != null)
                death.TargetPoint = attacker.position;
            display.Controller.AttackController.AddAttackList(death, true);
        }

        public void OtherReduceHp(BaseRoleVo vo, ActionDisplay display, Transform attacker, uint hurt, uint curHp)
        {
            vo.CurHp = curHp > hurt ? curHp - hurt : 0;
            ActionVo injured = new ActionVo();
            injured.ActionType = "injured";
            if (attacker != null)
                injured.TargetPoint = attacker.position;
            if (display.Controller.BeAttackedController != null)
            {
                display.Controller.BeAttackedController.ShowBeAttackedEffect(injured);
            }
            else
            {
                display.StartShowModelBeAttackedEffect();
            }
        }

        /// <summary>
        /// Gives the skill's buffs to the display when the skill's buff target is this target kind.
        /// </summary>
        public void DoSkillBuff(SysSkillBaseVo skillVo, BaseDisplay display, bool needSyn, int buffTarget, BaseDisplay caster)
        {
            if (skillVo == null || display == null || skillVo.buff_target != buffTarget || skillVo.buff_id == null)
                return;
            BaseRoleVo vo = display.GetMeVoByType<BaseRoleVo>();
            if (vo == null || vo.CurHp == 0)
                return;
            foreach (int buffId in skillVo.buff_id)
            {
                if (buffId > 0)
                    vo.AddBuffID((uint)buffId);
            }
        }

        /// <summary>
        /// The hurt record of a hit, as the server takes it: target 1 monster, 2 player, 3 pet.
        /// </summary>
        public PHurt GetSkillPDamage(BaseRoleVo enemyVo, ActionDisplay attacker, uint hurt)
        {
            PHurt damage = new PHurt();
            damage.hurt = hurt;
            SetTarget(enemyVo, out damage.type, out damage.id, out damage.petId);
            uint petId;
            SetTarget(attacker.GetMeVoByType<BaseRoleVo>(), out damage.actorType, out damage.actorId, out petId);
            return damage;
        }

        private void SetTarget(BaseRoleVo vo, out byte type, out ulong id, out uint petId)
        {
            petId = 0;
            id = vo.Id;
            type = (byte)(vo is MonsterVo ? 1 : 2);
            TrumpVo trump = vo as TrumpVo;
            if (trump != null && trump.MasterVo != null)
            {
                type = 3;
                id = trump.MasterVo.Id;
                petId = (uint)trump.Id;
            }
        }
    }
}
