/*
 * Links a skill effect from the caster to up to maxNum living enemies within MaxTravelDistance,
 * keeping one beam object per target and applying damage to every linked target. Each Update runs
 * three steps. First it links new targets, requesting a child effect whose creation callback fills
 * in the beam. Next it unlinks targets that died, vanished or left range, clearing their beams and
 * stopping their hit sounds. Last it moves itself to the caster and stretches each beam toward its
 * target. curNum counts links, including links whose effect is still loading. Disabling the
 * component destroys it, and destruction clears every link.
 */
using UnityEngine;
using System.Collections;
using com.u3d.bases.display.controler;
using System.Collections.Generic;
using com.u3d.bases.display;
using com.game.module.effect;
using com.u3d.bases.controller;
using com.game.module.map;
using com.game.module.test;
using System;
using com.game.vo;
using com.game.sound;
using com.game.data;

namespace com.game.SkillLogic
{
    /// <summary>
    /// One link: the target, its beam object (null while the effect is still loading) and the
    /// hit-sound state used by CheckDamage.
    /// </summary>
    class LinkData
    {
        public GameObject effectObj;
        public com.u3d.bases.display.ActionDisplay actionDisplay;
        public bool hasShowAttackedSound;
        public string lastAttackedSoundId;
    }
    public class LinkSkill : MonoBehaviour
    {
        /// <summary>
        /// Number of current links, counted against maxNum. It is raised when a child effect is
        /// requested, before that effect's object exists.
        /// </summary>
        int curNum = 0;
        List<LinkData> linkActionDisplays = new List<LinkData>();

        public int maxNum;
        public Effect effect;

        void Update()
        {
            if (transform == null)
            {
                Destroy(this);
                return;
            }
            if (curNum < maxNum)
            {
                // Candidates come from the skill controller's enemy list. Enemies that are already
                // linked or have no HP left are skipped.
                IList<ActionDisplay> displayList = effect.SkillController.GetEnemyDisplay(null);
                foreach (ActionDisplay display in displayList)
                {
                    if (curNum >= maxNum) break;
                    bool bNewAD = true;
                    foreach (LinkData linkData in linkActionDisplays)
                    {
                        if (linkData.actionDisplay == display)
                        {
                            bNewAD = false;
                            break;
                        }
                    }
                    if (!bNewAD)
                    {
                        continue;
                    }
                    if (display.GetMeVoByType<BaseRoleVo>().CurHp <= 0)
                    {
                        continue;
                    }
                    // Compares squared distances to avoid a square root; with MaxTravelDistance 5,
                    // enemies closer than 25 in squared distance are linked. An enemy exactly at
                    // the limit is not linked here, but an enemy already linked stays linked
                    // there, because the removal check uses <=.
                    if ((display.GoBase.transform.position - transform.position).sqrMagnitude < effect.MaxTravelDistance * effect.MaxTravelDistance)
                    {
                        curNum++;
                        Effect childEffect = new Effect();
                        childEffect.URL = com.game.utils.UrlUtils.GetSkillEffectUrl(effect.Id.ToString());
                        childEffect.BasePosition = effect.BasePosition;
                        childEffect.Offset = effect.Offset;
                        childEffect.AutoDestroy = effect.AutoDestroy;
                        childEffect.NeedCache = effect.NeedCache;
                        childEffect.IsBullet = false;
                        // The link record is added to the list now, before the effect loads, so
                        // the same enemy is not picked again on the next frame.
                        SetCreateCallback(childEffect, display);
                        EffectMgr.Instance.CreateSkillEffect(childEffect);
                    }
                }
            }
            // Walks backwards so that RemoveAt does not skip the entry after a removed one. A link
            // stays only while its target exists, is alive and is within range.
            for (int i = linkActionDisplays.Count - 1; i >= 0; i--)
            {
                LinkData linkData = linkActionDisplays[i];
                if (linkData.actionDisplay != null && linkData.actionDisplay.GoBase != null && linkData.actionDisplay.GetMeVoByType<BaseRoleVo>().CurHp > 0 && (linkData.actionDisplay.GoBase.transform.position - transform.position).sqrMagnitude <= effect.MaxTravelDistance * effect.MaxTravelDistance)
                {
                    continue;
                }
                if (linkData.effectObj != null)
                {
                    EffectControler effectControler = linkData.effectObj.GetComponent<EffectControler>();
                    if (effectControler != null)
                    {
                        // Beams that carry an EffectControler are cleared through it; all others
                        // are destroyed directly.
                        effectControler.Clear(true);
                    }
                    else
                    {
                        if (linkData.effectObj != null)
                        {
                            GameObject.Destroy(linkData.effectObj);
                        }
                    }
                    
                }
                if (linkData.lastAttackedSoundId != null)
                {
                    SoundMgr.Instance.Stop(linkData.lastAttackedSoundId);
                    linkData.lastAttackedSoundId = null;
                }
                curNum--;
                linkActionDisplays.RemoveAt(i);
            }

            // 特效是直接从技能身上的MeController上面创建的，似乎不会跟随MeController移动，做此处理
            if (effect.SkillController.MeController != null)
            {
                // Follows the caster each frame, then aims each beam at its target. The target
                // point uses the beam's own height, so the beam turns only horizontally.
                transform.position = effect.SkillController.MeController.transform.position;
                for (int i = 0; i < linkActionDisplays.Count; i++)
                {
                    LinkData linkData = linkActionDisplays[i];
                    if (linkData.effectObj == null) continue;
                    linkData.effectObj.transform.position = transform.position;
                    Vector3 targetPos = linkData.actionDisplay.GoBase.transform.position;
                    targetPos.y = linkData.effectObj.transform.position.y;
                    linkData.effectObj.transform.LookAt(targetPos);
                    Vector3 scale = Vector3.one;
                    // Scales the beam along z so its "target" child reaches the enemy. If that
                    // child sits at local z 2 and the enemy is 6 units away, the z scale becomes
                    // 3.
                    scale.z = (targetPos - transform.position).magnitude / linkData.effectObj.transform.GetChild(0).Find("target").localPosition.z;
                    linkData.effectObj.transform.localScale = scale;
                }
            }
        }

        /// <summary>
        /// Registers the link at once, then hooks the effect's creation callback to either complete
        /// the link or undo it.
        /// </summary>
        private void SetCreateCallback(Effect effect, ActionDisplay ad)
        {
            LinkData ld = new LinkData();
            ld.actionDisplay = ad;
            linkActionDisplays.Add(ld);
            effect.CreatedCallback = delegate(GameObject obj)
            {
                // A null object means no beam was created, so the pending link is dropped and
                // curNum is lowered.
                if (obj == null)
                {
                    if (linkActionDisplays.Contains(ld))
                    {
                        curNum--;
                        linkActionDisplays.Remove(ld);
                    }
                }
                else
                {
                    // If the link was removed while loading (its target died, left range, or Clear
                    // ran), the new object is disposed of. Otherwise it becomes the link's beam.
                    if (!linkActionDisplays.Contains(ld))
                    {
                        EffectControler effectControler = obj.GetComponent<EffectControler>();
                        if (effectControler != null)
                        {
                            effectControler.Clear(true);
                        }
                        else
                        {
                            GameObject.Destroy(obj);
                        }
                    }
                    else
                    {
                        ld.effectObj = obj;
                    }
                }
            };
        }

        /// <summary>
        /// Disabling destroys this component, which in turn runs OnDestroy and Clear.
        /// </summary>
        void OnDisable()
        {
            Destroy(this);
        }

        void OnDestroy()
        {
            Clear();
        }

        void Clear()
        {
            for (int i = 0; i < linkActionDisplays.Count; i++)
            {
                LinkData linkData = linkActionDisplays[i];
                if (linkData.effectObj != null)
                {
                    EffectControler effectControler = linkData.effectObj.GetComponent<EffectControler>();
                    if (effectControler != null)
                    {
                        effectControler.Clear(true);
                    }
                    else
                    {
                        GameObject.Destroy(linkData.effectObj);
                    }
                }
                // curNum is lowered once for each link, and the whole list is then emptied.
                curNum--;
                if (linkData.lastAttackedSoundId != null)
                {
                    SoundMgr.Instance.Stop(linkData.lastAttackedSoundId);
                    linkData.lastAttackedSoundId = null;
                }
            }
            linkActionDisplays.Clear();
        }

        /// <summary>
        /// 对每个连接目标进行伤害
        /// </summary>
        /// <returns>是否消除子弹技能</returns>
        public bool CheckDamage(Damage damage, int index = 0, bool isBullet = false)
        {
            // Applies the same damage to each linked target in turn. It points damage at the
            // target and passes whether that link has already played its hit sound, then resets
            // LockEnemy. The method always returns false.
            foreach (LinkData linkData in linkActionDisplays)
            {
                if (linkData.actionDisplay == null || linkData.actionDisplay.GoBase == null)
                {
                    continue;
                }
                damage.transform = linkData.actionDisplay.GoBase.transform;
                damage.LockEnemy = linkData.actionDisplay;
                if (effect.SkillController.CheckDamage(damage, index, isBullet, linkData.hasShowAttackedSound))
                {
                    // For these skill groups, a link's hit sound is marked as played on its first
                    // successful hit. When the caster is the player, SoundMgr's latest skill sound
                    // id is kept so the sound can be stopped when the link breaks.
                    if ((damage.skillVo.skill_group == 231u
                        || damage.skillVo.skill_group == 232u
                        || damage.skillVo.skill_group == 233u) &&
                        !linkData.hasShowAttackedSound)
                    {
                        linkData.hasShowAttackedSound = true;
                        if (effect.SkillController.MeController != null && effect.SkillController.MeController.GetMeVo() == MeVo.instance)
                        {
                            linkData.lastAttackedSoundId = SoundMgr.Instance.lastSkillSoundId;
                        }
                    }
                }
                damage.LockEnemy = null;
            }
            return false;
        }
    }
}
