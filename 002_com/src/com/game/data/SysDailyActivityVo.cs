/*
 * Holds one daily-activity row as public fields, with no logic and no Serializable attribute.
 * limit, each and max are integers, while times, rewards, info and mode stay raw strings.
 */
using System;
namespace com.game.data
{
    public class SysDailyActivityVo
    {

        /// <summary>
        /// UInt32, whereas id below is a signed Int32.
        /// </summary>
        public UInt32 unikey;

        //主键
        public Int32 id;

        /**
         * :日常活动解锁排序用
         */
        public Int32 order;

        /**
         * :任务名称
         */
        public String name;

        /**
         * :日常活动类型（1：日常任务，2：付费日常，3：委派任务
         */
        public int type;

        /**
         * :完成次数
         */
        public String times;

        /**
         * :等级限制
         */
        public int limit;

        /**
         * :步骤花费
         */
        public int each;

        /**
         * :最大次数
         */
        public int max;

        /**
         * :任务奖励
         */
        public String rewards;

        /**
         * :按钮
         */
        public String info;

        /**
         * :模式
         */
        public String mode;

        /**
         * :描述
         */
        public String des;

    }
}
