using System;
namespace com.game.data {
	/**
	 * 战斗Buff
	 */
	public class SysBuffVo
	{
		/**
		 * unikey
		 */
		public UInt32 unikey;
		
		/**
		 * :BUFF_ID
		 */
		public int id;
		
		/**
		 * :名字
		 */
		public String name;
		/**
		 * :描述
		 */
		public String desc;
		/**
		 * :等级
		 */
		public int lvl;
		/**
		 * :是否为负面BUFF
		 */
		public bool is_debuff;
		/**
		 * :BUFF类型。123456891011，详见BUFF类型定义
		 */
		public int type;
		/**
		 * :效果，角色属性：攻击、防御、血上限、速度、暴击、命中、闪避、抵挡。关联BUFF类型
		 */
		public int[] valueArray;
		/**
		 * :自动BUFF持续类型：按回合计算、按秒计算、按行动力计算
		 */
		public int last_type;
		/**
		 * :持续数值：次数、时长、行动力
		 */
		public int last_val;
		/**
		 * :自动BUFF触发间隔数值。单位：1/100行动力
		 */
		public int last_interval;
		/**
		 * :角色死亡是否移除
		 */
		public bool dead_remove;
		/**
		 * :资源
		 */
		public int res;
		/**
		 * :状态栏是否显示
		 */
		public bool show;
		/**
		 * :动画特效编号。单体目标和单格目标的BUFF动画特效
		 */
		public int effect;
		/**
		 * :动画播放位置。0-BUFF目标头顶(默认)，1-BUFF目标脚底，2-BUFF目标正上方一格，3-BUFF目标正下方一格，4-BUFF目标正左侧一格，5-BUFF目标正右侧一格
		 */
		public int eff_position;
		/**
		 * :动画播放是否转向。0-不转向,1-转向
		 */
		public bool can_turn;
		/**
		 * :行为
		 */
		public int target;
		
		/**
		 * :变化状态(1-冰冻，2-定身，3-眩晕，4-沉默，5-天气)
		 */
		public int state_perform;
	}
}
