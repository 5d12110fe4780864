/*
 * Applies the immediate effect of a buff trigger. TriggerEvent reads the buff's value triple and
 * sends it to the buff or debuff handler based on SysBuffVo.is_debuff. Each handler works out a
 * flat or ratio amount and acts by attribute id. HP changes show floating text and, on maps that
 * need sync, are reported through BuffControl.BuffUpdateHpMp. Attack buffs only show text, and MP
 * changes always apply to the local player.
 */
using System.Linq;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.fight.vo;
using com.game.Public.Hud;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Proto;
using UnityEngine;
using com.game.module.fight.arpg;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.sound;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.utils;
using com.net;

namespace Com.Game.Module.Buff
{
    public class BuffEffect : Singleton<BuffEffect>
    {
        /// <summary>
        /// 触发buff效果
        /// </summary>
        public void TriggerEvent(PCustomDataType.PBuff buff, SysBuffVo buffVo, BaseRoleVo roleVo, ActionDisplay actionDisplay)
        {
            // Nothing happens until the local player exists on the map.
            if (AppMap.Instance.me == null)
            {
                return;
            }

            int[] valueArray = Singleton<BuffMode>.Instance.GetBuffValues(buff.id, buff.lvl);
            // Triples shorter than three values are ignored.
            if (valueArray.Count() > 2)
            {
                if (buffVo.is_debuff)
                {
                    TriggerDebuffEvent(roleVo, actionDisplay, valueArray, buff);
                }
                else
                {
                    TriggerBuffEvent(roleVo, actionDisplay, valueArray, buff);
                }
            }
        }

        private void TriggerBuffEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay, int[] valueArray, PCustomDataType.PBuff buff)
        {
            uint value = (uint)valueArray[2];
            int attrId = valueArray[0];
            if (valueArray[1] == 1)
            {
                uint attrValue = VoUtils.GetAttrValueById(roleVo, attrId);
                // Ratio mode uses ten-thousandths of the role's current attribute. Example: 5000
                // with an amount of 200 gives 100.
                value = (uint)((float)attrValue/10000.0f*(float)value);
            }
            // Only hp, mp and att are handled, and att only shows text.
            switch ((PropertyConst)attrId)
            {
                case PropertyConst.hp:
                    AddHp(actionDisplay, roleVo, buff.id, value);
                    break;
                case PropertyConst.mp:
                    AddMp(buff.id, value);
                    break;
                case PropertyConst.att:
                    AddAtk(actionDisplay, roleVo, buff.id, value);
                    break;
                default:
                    break;
            }
        }

        private void TriggerDebuffEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay, int[] valueArray, PCustomDataType.PBuff buff)
        {
            uint value = (uint)valueArray[2];
            int attrId = valueArray[0];
            if (valueArray[1] == 1)
            {
                uint attrValue = VoUtils.GetAttrValueById(roleVo, attrId);
                value = (uint)((float)attrValue / 10000.0f * (float)value);
            }
            switch ((PropertyConst)attrId)
            {
                case PropertyConst.hp:
                    // The local player takes damage directly here; other roles go through
                    // DamageCheck.
                    if (roleVo.Id == MeVo.instance.Id)
                    {
                        ReduceHpMe(roleVo, buff.id, value);
                    }
                    else
                    {
                        ReduceHpOther(roleVo, actionDisplay, buff.id, value);
                    }
                    break;
                case PropertyConst.mp:
                    ReduceMp(buff.id, value);
                    break;
                default:
                    break;
            }
        }

        private void AddHp(ActionDisplay actionDisplay, BaseRoleVo roleVo, uint buff_id, uint value)
        {
            // Dead roles are not healed. The amount is capped at missing HP: with Hp 1000, CurHp
            // 950 and value 100, the heal is 50. At full HP it becomes 0 and the method returns.
            if (roleVo.CurHp <= 0)
            {
                return;
            }
            value = System.Math.Min(value, roleVo.Hp - roleVo.CurHp);
            if (value <= 0)
            {
                return;
            }
            roleVo.CurHp += value;
            Vector3 vector = actionDisplay.Controller.transform.position;
            // The text is placed at the top of the role's box collider.
            vector.y = actionDisplay.BoxCollider.size.y + vector.y;
            HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("BuffEffect_100") + value, ColorConst.FIGHT_SHENGMING, vector, 4,
                HeadInfoItemType.TypePetTalentHp, 2, 36);
            // The server is told only about heals to the local player (type 2) or the local
            // player's own trump (type 3 with its id).
            if (AppMap.Instance.mapParser.NeedSyn)
            {
                if (MeVo.instance == roleVo)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, value);
                }
                else if(roleVo.Type == 402 && ((TrumpVo)roleVo).MasterVo == MeVo.instance)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint)roleVo.Id, 1, value);
                }
            }
        }

        private void AddAtk(ActionDisplay actionDisplay, BaseRoleVo roleVo, uint buff_id, uint value)
        {
            Vector3 vector = actionDisplay.Controller.transform.position;
            vector.y = actionDisplay.BoxCollider.size.y + vector.y;
            HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("BuffEffect_200")  + value, ColorConst.FIGHT_SHENGMING, vector, 4,
                HeadInfoItemType.TypeBuffAddAtk, 2, 36);
        }

        private void ReduceHpMe(BaseRoleVo roleVo, uint buff_id, uint value)
        {
            // Capped at current HP so the unsigned subtraction cannot wrap. Reaching 0 queues a
            // forced death action.
            value = System.Math.Min(value, MeVo.instance.CurHp);
            if (value <= 0)
            {
                return;
            }
            MeVo.instance.CurHp -= value;
            if (MeVo.instance.CurHp <= 0)
            {
                ActionVo actionVo = new ActionVo();
                actionVo.ActionType = "death";
                MeVo.instance.Controller.AttackController.AddAttackList(actionVo, true);
            }
            MeVo.instance.Controller.AiController.AddHudView(false, false, false, (int)value, (int)MeVo.instance.CurHp, Color.yellow);
            if (AppMap.Instance.mapParser.NeedSyn)
            {
                Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 2, value);
            }
        }

        private void ReduceHpOther(BaseRoleVo roleVo, ActionDisplay actionDisplay, uint buff_id, uint value)
        {
            value = (uint)(System.Math.Min(value, roleVo.CurHp));
            if (value <= 0)
            {
                return;
            }
            // Lethal damage goes through OtherDead with the role's remaining HP; anything else
            // goes through OtherReduceHp.
            if (roleVo.CurHp - value <= 0)
            {
                DamageCheck.Instance.OtherDead(roleVo, actionDisplay, MeVo.instance.Controller.SkillController.transform, roleVo.CurHp, null);
            }
            else
            {
                DamageCheck.Instance.OtherReduceHp(roleVo, actionDisplay, null, value, roleVo.CurHp);
            }
            actionDisplay.Controller.AiController.AddHudView(false, false, false, (int)value, (int)roleVo.CurHp, ColorConst.Blood);
            // Only damage to the local player's own trump is reported to the server.
            if(AppMap.Instance.mapParser.NeedSyn && roleVo.Type==402 && ((TrumpVo)roleVo).MasterVo == MeVo.instance)
            {
                Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint)roleVo.Id, 2, value);
            }
        }

        private void AddMp(uint buff_id, uint value)
        {
            // MP effects always act on the local player, whoever holds the buff. The gain is
            // capped at missing MP.
            value = System.Math.Min(value, MeVo.instance.Mp - MeVo.instance.CurMp);
            if (value <= 0)
            {
                return;
            }
            MeVo.instance.CurMp += value;
        }

        private void ReduceMp(uint buff_id, uint value)
        {
            // Capped at current MP so the unsigned subtraction cannot wrap.
            value = System.Math.Min(value, MeVo.instance.CurMp);
            if (value <= 0)
            {
                return;
            }
            MeVo.instance.CurMp -= value;
        }
    }
}
