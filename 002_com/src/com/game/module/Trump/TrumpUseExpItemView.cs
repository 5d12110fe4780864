/*
 * Declares a class with only an empty constructor and no fields or behaviour, despite its summary
 * about a trump experience item box.
 */
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Utils;

using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.consts;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;
namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 通灵经验道具框
    /// </summary>
    class TrumpUseExpItemView
    {
        public TrumpUseExpItemView()
        {
        }
    }

}
