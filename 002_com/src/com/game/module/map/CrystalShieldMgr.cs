/*
 * Tracks one timed shield per player that absorbs damage aimed at its owner; each shield sits at a
 * point and has a radius and hit points. CrystalShieldMgr.addShield builds a CrystalShieldItem
 * from the skill's config and spawns its effect. Damage code asks CheckAbsorb, which looks the
 * player up first in playerList and then in the item list. execute, called repeatedly, checks
 * every half second and drops shields whose owner has left or whose time has run out. shieldList
 * and the static playerList hold the same player ids and are always changed together.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.module.effect;
using com.game.vo;
using com.game.utils;
using com.u3d.bases.display.character;
using com.game.module.test;


namespace com.game.module.map
{
    public class CrystalShieldItem
    {
        public ulong PlayerId;

        public int CurHp;
        public uint MaxHp;

        public float _delay;
        private float _startTime;
        public uint skillId;

        private float _range;
        public Vector3 pos;
        private EffectControler effectController;
        /// <summary>
        /// spcArg holds, in order, max hp, lifetime in milliseconds, radius in thousandths of a
        /// world unit and effect id. With 5000 and 3000, the shield lasts 5 seconds and covers 3
        /// units. With fewer than four values, the item keeps a zero start time and delay, so the
        /// next check removes it.
        /// </summary>
        public void SetData(uint skillId, Vector3 pos, ulong roleId)
        {
            this.pos = pos;
            this.PlayerId = roleId;
            this.skillId = skillId;
            SysSkillBaseVo sys = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            int[] arr = sys.spcArg;
            if (arr.Length < 4) return;
            this.MaxHp = (uint)arr[0];
            this.CurHp = arr[0];
            this._delay = arr[1]/1000.0f;
            this._startTime = Time.time;
            this._range = arr[2];
            EffectMgr.Instance.CreateMainEffect(arr[3].ToString(), pos,true,null,true, 0,0,
                (GameObject obj) => { 
                    effectController = obj.GetComponent<EffectControler>();
                    // Clear zeroes PlayerId, so a callback that arrives after the item was removed
                    // clears the effect it has just received.
                    if (this.PlayerId == 0)
                    {
                        effectController.Clear();
                    }
                });
        }

        public bool CheckCanRemove()
        {
            if (this.PlayerId != MeVo.instance.Id)
            {
                if (PlayerMgr.instance.getPlayer(this.PlayerId) == null)
                {
                    return true;
                }
            }
            if ((Time.time - _startTime) > _delay)
            {
                // In synced maps, expiry is also passed on to SkillMode.
                if (AppMap.Instance.mapParser.NeedSyn)
                {
                    Singleton<SkillMode>.Instance.RemoveCrystalShield();
                }

                return true;
            }
            return false;
        }

        public void Clear()
        {
            this.PlayerId = 0;
            if (effectController != null)
            {
                effectController.Clear();
                effectController = null;
            }

        }

        public bool CheckAbsorb(Vector3 playerPos, uint hurt)
        {
            float dis = Vector3.Distance(playerPos, pos);
            if (dis*1000 > _range) return false;

            // Only offline play lowers hp here: a 500 hp shield hit for 600 drops to -100 and is
            // removed. In synced maps the hit is absorbed without changing hp.
            if (AppMap.Instance.mapParser.NeedSyn == false)
            {
                //单机
                CurHp -= (int)hurt;
                if (CurHp <= 0) CrystalShieldMgr.instance.removeShield(this.PlayerId);
            }

            return true;
        }


    }

    public class CrystalShieldMgr
    {
        private readonly List<CrystalShieldItem> shieldList;
        private static HashSet<ulong> playerList;

        private bool isRuning = false;
        private float nextCheckTime = 0;

        public static CrystalShieldMgr instance = new CrystalShieldMgr();

        public CrystalShieldMgr()
        {
            shieldList = new List<CrystalShieldItem>();
            playerList = new HashSet<ulong>();
        }

        internal CrystalShieldItem addShield(ulong playerId, uint skillId, Vector3 pos)
        {
            if (playerId != MeVo.instance.Id)
            {
                if (PlayerMgr.instance.getPlayer(playerId) == null)
                {
                    return null;
                }
            }

            // Each player holds at most one shield, so a second add for the same player returns
            // null and keeps the first shield.
            if (getItem(playerId) != null) return null;

            var item = new CrystalShieldItem();
            item.SetData(skillId, pos, playerId);
            shieldList.Add(item);
            playerList.Add(playerId);

            return item;

        }

        internal void removeShield(ulong playerId)
        {
            // Iterating backwards keeps the remaining indices valid while RemoveItem deletes
            // entries.
            for (int i = shieldList.Count - 1; i >= 0; i--)
            {
                var item = shieldList[i];
                if (item.PlayerId == playerId)
                {
                    RemoveItem(i);
                }
            }
        }

        internal CrystalShieldItem getItem(ulong playerId)
        {

            for (int i = 0; i < shieldList.Count; i++)
            {
                if (shieldList[i].PlayerId == playerId) return shieldList[i];

            }
            return null;

        }

        public void Clear()
        {
            for (int i = 0; i < shieldList.Count; i++)
            {
                shieldList[i].Clear();
            }
            shieldList.Clear();
            playerList.Clear();
        }

        public void execute()
        {
            // Checks run at most once every 0.5 seconds of game time.
            if (Time.time < nextCheckTime) return;
            nextCheckTime = Time.time + 0.5f;
            for (int i = shieldList.Count - 1; i >= 0; i--)
            {
                var item = shieldList[i];
                if (item.CheckCanRemove()) RemoveItem(i);
            }
        }

        private void RemoveItem(int index)
        {
            // The id leaves playerList before the item's Clear runs, because Clear sets PlayerId
            // to zero.
            playerList.Remove(shieldList[index].PlayerId);
            shieldList[index].Clear();
            shieldList.RemoveAt(index);
        }
        public bool CheckAbsorb(ulong playerId, Vector3 pos, uint hurt)
        {
            // The set lookup rejects players without a shield before the list is scanned.
            if (playerList.Contains(playerId) == false) return false;

            var item = getItem(playerId);
            if (item == null) return false;
            if (item.CheckAbsorb(pos, hurt)) return true;


            return false;

        }
    }
}
