/*
 * Holds the resource rob state between server replies: the current entry, the remaining draw
 * count, and the pending draw type. The control fills it from replies and it notifies listeners:
 * UPDATE_INFO after an info reply, UPDATE_DRAW with the reward list after a draw.
 */
using com.game.module.test;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.ResourceFight
{
    class ResourceFightMode : BaseMode<ResourceFightMode>
    {
        public const Byte UPDATE_INFO = 0;
        public const Byte UPDATE_DRAW = 1;

        public byte LeftTime { get; private set; }
        public PCustomDataType.PResourceRob InfoVo { get; private set; }
        private byte count;
        private List<PCustomDataType.PResourceRob> list;

        public DrawType drawType;

        public enum DrawType
        {
            Resource = 1,
            Money
        }

        /// <summary>
        /// Keeps only the first entry of the list, and takes the remaining draw count from it.
        /// </summary>
        internal void UpdateInfo(List<PCustomDataType.PResourceRob> list)
        {
            InfoVo = list[0];
            count = InfoVo.count;
            DataUpdate(UPDATE_INFO);
        }

        /// <summary>
        /// The count from the reply replaces the stored one. After a Resource draw, the collected
        /// resources are cleared before listeners receive the rewards.
        /// </summary>
        internal void UpdateDraw(List<PCustomDataType.PKeyValue> list, byte count)
        {
            this.count = count;
            if (drawType == DrawType.Resource)
            {
                InfoVo.resources.Clear();
            }
            DataUpdateWithParam(UPDATE_DRAW, list);
        }

        public bool HasCount()
        {
            return count > 0;
        }

        /// <summary>
        /// True once four or more resources have been collected.
        /// </summary>
        public bool HasAllItem()
        {
            return InfoVo.resources.Count >= 4;
        }
    }
}
