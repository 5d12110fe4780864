/*
 * Groups integer constants for status effects: effect anchor positions for head, body and foot,
 * duration kinds, sweep kinds and specific buff ids. The class only holds these values and does no
 * work.
 */
namespace com.game.consts
{
	public class BuffConst
	{
		/// <summary>
		/// All five elemental ids share the value 0, so comparing by value cannot tell them apart.
		/// </summary>
		public const int BUFF_ID_ELEM_FIRE = 0;
		public const int BUFF_ID_ELEM_GOLD = 0;
		public const int BUFF_ID_ELEM_WOOD = 0;
		public const int BUFF_ID_ELEM_WATER = 0;
		public const int BUFF_ID_ELEM_EARTH = 0;
		public const int BUFF_EFFECT_POS_HEAD = 1;
		public const int BUFF_EFFECT_POS_BODY = 2;
		public const int BUFF_EFFECT_POS_FOOT = 3;
		public const int BUFF_CHECK_INTERVAL = 500;
		/// <summary>
		/// Duration kinds and sweep kinds are numbered separately, so one number can mean different
		/// things: 2 is LASTTYPE_ONLINE but SWEEPTYPE_EXPIRE_TIME.
		/// </summary>
		public const int LASTTYPE_EXPIRE_TIME = 1;
		public const int LASTTYPE_ONLINE = 2;
		public const int LASTTYPE_CONSUME_VALUE = 3;
		public const int LASTTYPE_EXPIRE_TIME_ALL = 4;
		public const int SWEEPTYPE_REMAIN_COUNT = 1;
		public const int SWEEPTYPE_EXPIRE_TIME = 2;
		public const int SWEEPTYPE_ONLINE = 3;
		public const int SWEEPTYPE_VALUE = 4;
		public const int SWEEPTYPE_EXPIRE_TIME_ALL = 5;
		public const int SLEEP_BUFFID = 100007;
		public const int HIDE_BUFFID = 100010;
		public const int SHIELDDEF_BUFFID = 100024;
		public const int BUFF_TYPE_ATTR = 1;
		public BuffConst()
		{
		}
	}
}
