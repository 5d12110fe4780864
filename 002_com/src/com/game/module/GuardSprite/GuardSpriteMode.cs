/*
 * Holds the client-side guard sprite state: the latest info message from the server, the unlock
 * level, whether the view has been opened, and a locally saved show/hide choice. ShowTips combines
 * these fields to decide when to show the hint.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using UnityEngine;
using Proto;
using com.game.vo;
using PCustomDataType;
using com.game.manager;
using com.game.module.test;
using com.game.Public.LocalVar;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteMode : BaseMode<GuardSpriteMode>
    {
        public const int UPDATE_GUARD_INFO = 1001;
        public const int UPDATE_GUARD_ACTIVE = 1002;
        public const int UPDATE_GUARD_EQUIPT = 1003;

        /// <summary>
        /// Local storage key for the hide flag used by isShowGuard.
        /// </summary>
        private string IsShowGuardKey = "IsShowGuardKey";

        public bool isOpenView;

        public int OpenLvl = OpenLevelLimitManager.GetOpenLevel(114);

        public GuardInfoMsg_63_1 guardInfo = new GuardInfoMsg_63_1();

        public Dictionary<ParticleSystem, float[]> Particles = new Dictionary<ParticleSystem, float[]>();

        public override bool ShowTips
        {
            get
            {
                // True only when no guard is active yet, the player's level equals the unlock
                // level exactly, and the view has not been opened.
                return guardInfo.activeList.Count <= 0 && OpenLvl == MeVo.instance.Level && !isOpenView;
            }
        }
        
        public bool isShowGuard
        {
            get
            {
                // The stored flag is the negation, so the saved value is true when guards are
                // hidden.
                return !LocalVarManager.GetBool(IsShowGuardKey);
            }
            set
            {
                LocalVarManager.SetBool(IsShowGuardKey, !value);
            }
        }
    }
}
