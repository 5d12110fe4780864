/*
 * Decodes one byte buffer into nested lookup tables. The outer dictionary maps a section key
 * string, read from the buffer itself, to an inner dictionary of row objects keyed by each row's
 * uint unikey. Every section is laid out the same way: the key string, an unsigned 16-bit row
 * count, then that many rows whose fields are read one after another through proto_util and
 * DataRead_Ex calls. Section order and field order are hard-coded, so the bytes must follow
 * exactly this sequence, and one read of the wrong width shifts every later read. Rows are stored
 * as object, so callers cast each table back to the record type decoded for it.
 */
using System.Collections.Generic;
using System.IO;
using Proto;
namespace com.game.data
{ 
    /// <summary>
    /// Holds no state. All decoding happens in the static Read method, so no instance is needed to
    /// decode a buffer.
    /// </summary>
    public class SysDataRead
    {
        /// <summary>
        /// Empty constructor. It sets up nothing that Read depends on.
        /// </summary>
        public SysDataRead()
        {
        }
        
		/// <summary>
		/// Builds a new result on every call and caches nothing between calls. A null data argument
		/// throws NullReferenceException when data.Length is evaluated, before anything is read.
		/// Any exception from a read or from a duplicate key escapes this method, and the partly
		/// filled local dictionary is dropped with it, so a caller never receives a partial set of
		/// tables.
		/// </summary>
		public static Dictionary<string , Dictionary<uint, object>> Read(byte[] data)
		{
			// Copies the whole input into a new growable MemoryStream. Decoding works on that
			// copy, so later changes to the caller's array do not affect it.
			MemoryStream stream = new MemoryStream();
			// Writing leaves Position at the end of the data. For a 5000-byte buffer that is
			// position 5000, so reads would start past the last byte without the rewind that
			// follows.
			stream.Write(data, 0, data.Length);
			// Rewinds to the first byte. There are no seeks after this point, so each read
			// continues where the previous one stopped, and the order of the calls below is the
			// layout of the buffer.
			stream.Position = 0;
			// Outer result, mapping section key to table. Keys come from the buffer, and the
			// record type stored under a key depends only on the section's position in the
			// sequence, not on the key text.
			Dictionary<string , Dictionary<uint, object>> dic = new Dictionary<string , Dictionary<uint, object>>();
			// The next three variables are reused by every section: the current key, the table
			// being filled, and its row count. maxline108 is a UInt16, so a single section holds
			// at most 65535 rows.
			string filename108 = null;
			Dictionary<uint, object> tdic108 = null;
			System.UInt16 maxline108 = 0;
			
			// First section header. Its key string is the very first thing in the buffer, and no
			// earlier loop comes before it.
			filename108 = proto_util.readString(stream);
			// A fresh inner table is created for each section. Rows of different record types
			// therefore never share a dictionary.
			tdic108 = new Dictionary<uint, object>();
			// The table is registered before its rows are read. Rows added to tdic108 later still
			// appear in dic because both refer to the same dictionary object. If two sections
			// carry the same key string, Add throws ArgumentException and the whole Read call
			// fails.
			dic.Add(filename108, tdic108);

			// Reads this section's row count. A count of 0 still leaves an empty table registered
			// under the key, and the next bytes are then the following section's key string.
			maxline108 = proto_util.readUShort(stream);
			// The loop body runs exactly maxline108 times. For example, a count of 3 gives i = 0,
			// 1, 2 and three rows added. The int counter cannot overflow, because 65535 fits in an
			// int.
			for(int i=0; i<maxline108; i++)
			{
				// Each achievement row starts with its uint unikey, like every row in this method.
				// It is followed by id and type as ints and then three strings: describe,
				// condition and reward. The table is keyed by unikey, not by id.
				SysAchieveVo vo = new SysAchieveVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.describe = proto_util.readString(stream);
				vo.condition = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				// A repeated unikey within one section makes Add throw ArgumentException. Because
				// nothing catches it, that ends the whole Read call rather than just skipping the
				// row.
				tdic108.Add(vo.unikey, vo);
				}
			// Next section header. Reassigning filename108 and tdic108 leaves the finished table
			// untouched, because dic still holds its own reference to it.
			filename108 = proto_util.readString(stream);
			// A new dictionary is required here. Reusing the previous object would pour these rows
			// into the achievement table and register that same object under a second key.
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			// The count is read only after the key string. Swapping these two reads would
			// interpret the key's bytes as a count.
			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Adventure rows have no separate id field. After unikey come three ints (map_id,
				// gold_reward and expedition) and one extra_reward string, so unikey alone
				// identifies a row.
				SysAdventure vo = new SysAdventure();
				vo.unikey = proto_util.readUInt(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.expedition = proto_util.readInt(stream);
				vo.extra_reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			// Worked example of misalignment: if this count said 2 but the writer emitted 3 rows,
			// the third row's bytes would be read as the next section's key string. Every table
			// after that would then be decoded from the wrong offsets.
			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Buff rows mix four readers: proto_util ints, strings and bools, plus one
				// DataRead_Ex list for valueArray in the middle. Every field after valueArray
				// begins wherever that list read stopped.
				SysBuffVo vo = new SysBuffVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.is_debuff = proto_util.readBool(stream);
				vo.type = proto_util.readInt(stream);
				// valueArray is decoded by DataRead_Ex.readLoopInt rather than proto_util.
				// last_type is read immediately after whatever bytes this call consumed.
				vo.valueArray = DataRead_Ex.readLoopInt(stream);
				vo.last_type = proto_util.readInt(stream);
				vo.last_val = proto_util.readInt(stream);
				vo.last_interval = proto_util.readInt(stream);
				// dead_remove, show and can_turn are read with readBool, interleaved with ints.
				// Replacing any of these readBool calls with readInt, or the reverse, would shift
				// all later fields of the row.
				vo.dead_remove = proto_util.readBool(stream);
				vo.res = proto_util.readInt(stream);
				vo.show = proto_util.readBool(stream);
				vo.effect = proto_util.readInt(stream);
				vo.eff_position = proto_util.readInt(stream);
				vo.can_turn = proto_util.readBool(stream);
				vo.target = proto_util.readInt(stream);
				vo.state_perform = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Short rows: unikey, an int id, then goods_reward as a string. The reward is
				// stored in raw string form and is not parsed in this method.
				SysChallengeGodReward vo = new SysChallengeGodReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.goods_reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// No id field here. type, lvl and item are ints, followed by the special string,
				// and rows are keyed only by unikey.
				SysChouJiangReward vo = new SysChouJiangReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.item = proto_util.readInt(stream);
				vo.special = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Ints and strings alternate: id int, skill string, fragment int, number string,
				// resolve_soul int, ext_effect string. Note that number is a string in this
				// section but an int in the color section that follows.
				SysClosetVo vo = new SysClosetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.skill = proto_util.readString(stream);
				vo.fragment = proto_util.readInt(stream);
				vo.number = proto_util.readString(stream);
				vo.resolve_soul = proto_util.readInt(stream);
				vo.ext_effect = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// All four fields after unikey are ints (item, number, need_lvl, effect), so each
				// row is a run of five numeric reads with no string in between.
				SysColorVo vo = new SysColorVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.item = proto_util.readInt(stream);
				vo.number = proto_util.readInt(stream);
				vo.need_lvl = proto_util.readInt(stream);
				vo.effect = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Rows pair an int num with name and value strings. value is kept as text, so any
				// numeric conversion has to happen in the code that reads this table.
				SysConfigVo vo = new SysConfigVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.num = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.value = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Only two strings follow unikey, typeList and posList. Both are kept as raw text,
				// with no parsing of the lists they may contain.
				SysCopyPointVo vo = new SysCopyPointVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.typeList = proto_util.readString(stream);
				vo.posList = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Three ints (id, type and parentId) come first, followed by nine strings in a
				// row, from list through remark. readString cannot tell these strings apart, so
				// their order must match the writer exactly or values land in the wrong fields.
				SysDaemonislandVo vo = new SysDaemonislandVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.parentId = proto_util.readInt(stream);
				vo.list = proto_util.readString(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readString(stream);
				vo.monster_icon = proto_util.readString(stream);
				vo.boss_icon = proto_util.readString(stream);
				vo.award1 = proto_util.readString(stream);
				vo.award2 = proto_util.readString(stream);
				vo.award3 = proto_util.readString(stream);
				vo.remark = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Ints and strings interleave: id and order as ints, a name string, a type int, a
				// times string, then limit, each and max as ints, followed by four strings from
				// rewards to des. times is read as a string here, unlike the int time fields of
				// other sections.
				SysDailyActivityVo vo = new SysDailyActivityVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.times = proto_util.readString(stream);
				vo.limit = proto_util.readInt(stream);
				vo.each = proto_util.readInt(stream);
				vo.max = proto_util.readInt(stream);
				vo.rewards = proto_util.readString(stream);
				vo.info = proto_util.readString(stream);
				vo.mode = proto_util.readString(stream);
				vo.des = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Layout is id and type as ints, then name and desc strings. The SystemBuffVo
				// section further down reads the identical sequence.
				SysDailyBuffVo vo = new SysDailyBuffVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Seventeen fields follow unikey in a fixed mix of ints and strings. item_index is
				// a string even though exp_index and silver_index just before it are ints, so the
				// reader changes type in the middle of the run.
				SysDailyDescVo vo = new SysDailyDescVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.output = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.times_min = proto_util.readInt(stream);
				vo.times_max = proto_util.readInt(stream);
				vo.count_down = proto_util.readInt(stream);
				vo.npc = proto_util.readString(stream);
				vo.entrust = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.exp_index = proto_util.readInt(stream);
				vo.silver_index = proto_util.readInt(stream);
				vo.item_index = proto_util.readString(stream);
				vo.show_box = proto_util.readInt(stream);
				vo.entrust_id = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// icon is an int here, while start_time and end_time are strings. The times are
				// not converted to date values in this method.
				SysDailyGoalVo vo = new SysDailyGoalVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.item_reward = proto_util.readString(stream);
				vo.need_times = proto_util.readInt(stream);
				vo.need_lvl = proto_util.readInt(stream);
				vo.start_time = proto_util.readString(stream);
				vo.end_time = proto_util.readString(stream);
				vo.res_id = proto_util.readInt(stream);
				vo.direction = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Only name and val are strings. Every other field after unikey (id, lvl,
				// lvl_limit, item_id, type, vip_lvl and money) is an int.
				SysDeedVo vo = new SysDeedVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.lvl_limit = proto_util.readInt(stream);
				vo.item_id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.val = proto_util.readString(stream);
				vo.vip_lvl = proto_util.readInt(stream);
				vo.money = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Two ints, type and lvl, are followed by four strings: map, reward, rumor and
				// show. There is no id field, so unikey is the only key.
				SysDiggerVo vo = new SysDiggerVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.map = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.rumor = proto_util.readString(stream);
				vo.show = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Layout: id int, then name and target strings, a time int, five strings from
				// data_1 through help, and dun_type as the last int.
				SysDungeonHelpVo vo = new SysDungeonHelpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.target = proto_util.readString(stream);
				vo.time = proto_util.readInt(stream);
				vo.data_1 = proto_util.readString(stream);
				vo.data_2 = proto_util.readString(stream);
				vo.data_3 = proto_util.readString(stream);
				vo.goods = proto_util.readString(stream);
				vo.help = proto_util.readString(stream);
				vo.dun_type = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Minimal rows: a map_id int and a list string. map_id also appears in the
				// adventure and dungeon reward sections, but each section has its own table.
				SysDungeonMon vo = new SysDungeonMon();
				vo.unikey = proto_util.readUInt(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.list = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Three DataRead_Ex.readLoopUInt calls sit in the middle of each row, one each for
				// goods_reward1, 2 and 3. The show, mon_info and ext_goods strings after them are
				// only aligned if those calls consume exactly the bytes the writer produced.
				SysDungeonRewardVo vo = new SysDungeonRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.role_exp = proto_util.readInt(stream);
				vo.trump_exp = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.first_goods = proto_util.readString(stream);
				vo.first_soul = proto_util.readInt(stream);
				vo.is_draw = proto_util.readInt(stream);
				// The same list reader is used three times back to back. Each list starts exactly
				// where the previous one ended, so an error in the first shifts all three.
				vo.goods_reward1 = DataRead_Ex.readLoopUInt(stream);
				vo.goods_reward2 = DataRead_Ex.readLoopUInt(stream);
				vo.goods_reward3 = DataRead_Ex.readLoopUInt(stream);
				vo.show = proto_util.readString(stream);
				vo.mon_info = proto_util.readString(stream);
				vo.ext_goods = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Starts like the daemon island rows: id, type and parentId ints, then list, name
				// and icon strings. It then continues with anim, remark and allstars strings
				// instead of the monster, boss and award strings.
				SysDungeonTreeVo vo = new SysDungeonTreeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.parentId = proto_util.readInt(stream);
				vo.list = proto_util.readString(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readString(stream);
				vo.anim = proto_util.readString(stream);
				vo.remark = proto_util.readString(stream);
				vo.allstars = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// After id come four strings: name and the three effect phases (start, keep, end).
				// The rest are ints, except mul_language, the one bool, between environ_eff_level
				// and effect_type.
				SysEffectVo vo = new SysEffectVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.effect_start = proto_util.readString(stream);
				vo.effect_keep = proto_util.readString(stream);
				vo.effect_end = proto_util.readString(stream);
				vo.skill_id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.width = proto_util.readInt(stream);
				vo.height = proto_util.readInt(stream);
				vo.environ_eff_level = proto_util.readInt(stream);
				vo.mul_language = proto_util.readBool(stream);
				vo.effect_type = proto_util.readInt(stream);
				vo.link = proto_util.readInt(stream);
				vo.frameCount = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// One of the longest rows in this method. Many stat-like fields are read as
				// strings, while price, max_stack and job are ints, and lvl is a string too. A
				// single wrong reader anywhere here misaligns the rest of this row and every later
				// section.
				SysEquipVo vo = new SysEquipVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.down_icon = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.shield_ratio = proto_util.readInt(stream);
				// can_sell and sell_prompt are bools, then price is an int, then can_drop and
				// destruct_prompt are bools again. The item section reads the same four flags, but
				// consecutively after price.
				vo.can_sell = proto_util.readBool(stream);
				vo.sell_prompt = proto_util.readBool(stream);
				vo.price = proto_util.readInt(stream);
				vo.can_drop = proto_util.readBool(stream);
				vo.destruct_prompt = proto_util.readBool(stream);
				vo.use_tips = proto_util.readString(stream);
				vo.max_stack = proto_util.readInt(stream);
				vo.job = proto_util.readInt(stream);
				vo.lvl = proto_util.readString(stream);
				vo.pos = proto_util.readInt(stream);
				vo.gem_type = proto_util.readString(stream);
				vo.grade = proto_util.readInt(stream);
				vo.material = proto_util.readString(stream);
				vo.max_stren = proto_util.readInt(stream);
				vo.stren_type = proto_util.readString(stream);
				// From att through def_earth every stat is read with readString: eighteen strings
				// in a row, covering eight base stats and ten elemental ones. This method stores
				// them as text.
				vo.att = proto_util.readString(stream);
				vo.def = proto_util.readString(stream);
				vo.hp = proto_util.readString(stream);
				vo.hit = proto_util.readString(stream);
				vo.dodge = proto_util.readString(stream);
				vo.crit = proto_util.readString(stream);
				vo.flex = proto_util.readString(stream);
				vo.hurt_re = proto_util.readString(stream);
				vo.att_gold = proto_util.readString(stream);
				vo.att_wood = proto_util.readString(stream);
				vo.att_water = proto_util.readString(stream);
				vo.att_fire = proto_util.readString(stream);
				vo.att_earth = proto_util.readString(stream);
				vo.def_gold = proto_util.readString(stream);
				vo.def_wood = proto_util.readString(stream);
				vo.def_water = proto_util.readString(stream);
				vo.def_fire = proto_util.readString(stream);
				vo.def_earth = proto_util.readString(stream);
				vo.goods_price = proto_util.readInt(stream);
				vo.resource_id = proto_util.readInt(stream);
				vo.print = proto_util.readInt(stream);
				vo.skin_effect = proto_util.readString(stream);
				vo.sex = proto_util.readInt(stream);
				vo.suit_id = proto_util.readInt(stream);
				vo.ava_book = proto_util.readInt(stream);
				vo.display = proto_util.readString(stream);
				// can_market is a bool between the display string and the color int, near the end
				// of the row.
				vo.can_market = proto_util.readBool(stream);
				vo.color = proto_util.readInt(stream);
				vo.spend = proto_util.readInt(stream);
				vo.source = proto_util.readString(stream);
				vo.sort = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Rows pair an int id with a desc string. The table is keyed by unikey, and this
				// method builds no separate index by id.
				SysErrorCodeVo vo = new SysErrorCodeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and type are ints, followed by three strings (rewarditemid, higheritemid and
				// needs) and a final limit int. The item ids are read as text here.
				SysExchangeVo vo = new SysExchangeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.rewarditemid = proto_util.readString(stream);
				vo.higheritemid = proto_util.readString(stream);
				vo.needs = proto_util.readString(stream);
				vo.limit = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Order is type, star and ID as ints, name and desc as strings, map_id and res_id
				// as ints, then reward_show as a string. ID is capitalised here, unlike the id
				// fields of most sections.
				SysExploration vo = new SysExploration();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.star = proto_util.readInt(stream);
				vo.ID = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.res_id = proto_util.readInt(stream);
				vo.reward_show = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Three reward amounts (diamond, gold and arena) are ints, followed by
				// goods_reward as a string. There is no id field.
				SysFightReward vo = new SysFightReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.diam_reward = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.arena_reward = proto_util.readInt(stream);
				vo.goods_reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, att and att_sum strings, charm int. The intimate target section below
				// has the same shape, with intimate in place of charm.
				SysFlowerTargetVo vo = new SysFlowerTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.att = proto_util.readString(stream);
				vo.att_sum = proto_util.readString(stream);
				vo.charm = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// desc is the only string. type before it and the five fields after it (icon, pro,
				// repu, gold and time) are ints.
				SysForest vo = new SysForest();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.pro = proto_util.readInt(stream);
				vo.repu = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				vo.time = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and type ints, then goods as a string. The gift contents are kept in raw
				// string form.
				SysGiftVo vo = new SysGiftVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// icon, type, level and next are ints between name and the condition, reward and
				// dec strings. jump_ui closes the row as an int.
				SysGrowTaskVo vo = new SysGrowTaskVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.condition = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.dec = proto_util.readString(stream);
				vo.jump_ui = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Mostly ints. The only strings are name, attr and equiped_attr, and the row ends
				// with the price and height ints.
				SysGuardVo vo = new SysGuardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.model = proto_util.readInt(stream);
				vo.print = proto_util.readInt(stream);
				vo.effect = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.previous = proto_util.readInt(stream);
				vo.attr = proto_util.readString(stream);
				vo.equiped_attr = proto_util.readString(stream);
				vo.price = proto_util.readInt(stream);
				vo.height = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// ID and lvl ints, then name and rules strings.
				SysGuideLimitVo vo = new SysGuideLimitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.ID = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.rules = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Just a guide_type int and a guide_to string after unikey.
				SysGuideProduct vo = new SysGuideProduct();
				vo.unikey = proto_util.readUInt(stream);
				vo.guide_type = proto_util.readInt(stream);
				vo.guide_to = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// guideID and trigger_type ints come before the condition string, followed by a
				// guide_type int and two strings, guide_describe and talk.
				SysGuideVo vo = new SysGuideVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.guideID = proto_util.readInt(stream);
				vo.trigger_type = proto_util.readInt(stream);
				vo.condition = proto_util.readString(stream);
				vo.guide_type = proto_util.readInt(stream);
				vo.guide_describe = proto_util.readString(stream);
				vo.talk = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// After the id int come five reward strings, one per element, in the order gold,
				// wood, water, fire, earth.
				SysGuildBossRewardVo vo = new SysGuildBossRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readString(stream);
				vo.wood_reward = proto_util.readString(stream);
				vo.water_reward = proto_util.readString(stream);
				vo.fire_reward = proto_util.readString(stream);
				vo.earth_reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Four ints (id, boss, map and active_value), then show_reward as a string.
				SysGuildBossVo vo = new SysGuildBossVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.boss = proto_util.readInt(stream);
				vo.map = proto_util.readInt(stream);
				vo.active_value = proto_util.readInt(stream);
				vo.show_reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Two ints per row, level and need_exp. The table is keyed by unikey, so a lookup
				// by level has to search the rows.
				SysGuildLevelVo vo = new SysGuildLevelVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.need_exp = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// lvl and time are strings here, even though lvl is an int in many other sections.
				// icon, reorder and direction are ints.
				SysGuildListVo vo = new SysGuildListVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.reorder = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.lvl = proto_util.readString(stream);
				vo.time = proto_util.readString(stream);
				vo.direction = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, then goods_extra before goods, both strings. Since both use readString,
				// a writer that swapped them would silently swap the values here with no error.
				SysGuildRankRewardVo vo = new SysGuildRankRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.goods_extra = proto_util.readString(stream);
				vo.goods = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int and goods string only.
				SysGuildWarRewardVo vo = new SysGuildWarRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Same layout as the flower target rows: id, att and att_sum, then intimate as an
				// int.
				SysIntimateTargetVo vo = new SysIntimateTargetVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.att = proto_util.readString(stream);
				vo.att_sum = proto_util.readString(stream);
				vo.intimate = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Three ints (id, group and order), need and goods strings, vip_limit and price
				// ints, then four strings from title to desc_b.
				SysInvestmentVo vo = new SysInvestmentVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.group = proto_util.readInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.need = proto_util.readString(stream);
				vo.goods = proto_util.readString(stream);
				vo.vip_limit = proto_util.readInt(stream);
				vo.price = proto_util.readInt(stream);
				vo.title = proto_util.readString(stream);
				vo.remark = proto_util.readString(stream);
				vo.desc_a = proto_util.readString(stream);
				vo.desc_b = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Unlike most sections, id and type are read with readUInt rather than readInt.
				// Two DataRead_Ex list readers follow before desc.
				SysInviteCodeReward vo = new SysInviteCodeReward();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.type = proto_util.readUInt(stream);
				// reward uses readLoopUInt2 and condition uses readLoopUInt, two different
				// DataRead_Ex methods. The desc string is only aligned if each consumes exactly
				// the bytes the writer produced for its field.
				vo.reward = DataRead_Ex.readLoopUInt2(stream);
				vo.condition = DataRead_Ex.readLoopUInt(stream);
				vo.desc = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// A long row read in a fixed order. icon, big_icon and down_icon are three ints in
				// a row, and need_goods, value, attr, display, formula and other are strings kept
				// as text.
				SysItemVo vo = new SysItemVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.big_icon = proto_util.readInt(stream);
				vo.down_icon = proto_util.readInt(stream);
				vo.use_tips = proto_util.readString(stream);
				vo.source = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.color = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.vip = proto_util.readInt(stream);
				vo.need_goods = proto_util.readString(stream);
				// can_use is the first bool of the row. direction, type_tips, job, max_stack and
				// price follow before the four flag bools.
				vo.can_use = proto_util.readBool(stream);
				vo.direction = proto_util.readInt(stream);
				vo.type_tips = proto_util.readString(stream);
				vo.job = proto_util.readInt(stream);
				vo.max_stack = proto_util.readInt(stream);
				vo.price = proto_util.readInt(stream);
				// can_sell, sell_prompt, can_drop and destruct_prompt are four consecutive bools
				// here, whereas the equipment section puts price between the second and third.
				vo.can_sell = proto_util.readBool(stream);
				vo.sell_prompt = proto_util.readBool(stream);
				vo.can_drop = proto_util.readBool(stream);
				vo.destruct_prompt = proto_util.readBool(stream);
				vo.time_type = proto_util.readInt(stream);
				vo.time = proto_util.readInt(stream);
				vo.value = proto_util.readString(stream);
				vo.attr = proto_util.readString(stream);
				vo.goods_price = proto_util.readInt(stream);
				vo.cost = proto_util.readInt(stream);
				vo.display = proto_util.readString(stream);
				vo.formula = proto_util.readString(stream);
				vo.other = proto_util.readString(stream);
				vo.feed_exp = proto_util.readInt(stream);
				// can_market is the last field of the row, after feed_exp. A misread anywhere
				// earlier in the row also leaves this flag wrong.
				vo.can_market = proto_util.readBool(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// The shortest row layout in this method: only ratio follows unikey, so unikey
				// carries all of the row's identity.
				SysJobDamageRatioVo vo = new SysJobDamageRatioVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.ratio = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// ranking and desc come first. awards and server_awards are both read with
				// DataRead_Ex.readLoopInt2, with the title int between them.
				SysKingwarFinals vo = new SysKingwarFinals();
				vo.unikey = proto_util.readUInt(stream);
				vo.ranking = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.awards = DataRead_Ex.readLoopInt2(stream);
				vo.title = proto_util.readInt(stream);
				vo.server_awards = DataRead_Ex.readLoopInt2(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Four DataRead_Ex calls follow rank and name: credits_change and credits with
				// readLoopInt, then single_awards and rank_awards with readLoopInt2. No plain
				// field sits between them, so each list starts exactly where the previous one
				// ends.
				SysKingwarRank vo = new SysKingwarRank();
				vo.unikey = proto_util.readUInt(stream);
				vo.rank = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.credits_change = DataRead_Ex.readLoopInt(stream);
				vo.credits = DataRead_Ex.readLoopInt(stream);
				vo.single_awards = DataRead_Ex.readLoopInt2(stream);
				vo.rank_awards = DataRead_Ex.readLoopInt2(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Five int fields (spirit, equipment, medicine, trump and equip) are read before
				// five matching award strings in the same order. map is read last as an int.
				SysLevelVo vo = new SysLevelVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl_name = proto_util.readString(stream);
				vo.reward_title = proto_util.readInt(stream);
				vo.reward_item = proto_util.readString(stream);
				vo.spirit = proto_util.readInt(stream);
				vo.equipment = proto_util.readInt(stream);
				vo.medicine = proto_util.readInt(stream);
				vo.trump = proto_util.readInt(stream);
				vo.equip = proto_util.readInt(stream);
				vo.spirit_award = proto_util.readString(stream);
				vo.equipment_award = proto_util.readString(stream);
				vo.medicine_award = proto_util.readString(stream);
				vo.trump_award = proto_util.readString(stream);
				vo.equip_award = proto_util.readString(stream);
				vo.map = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// type and rank ints, then the reward string. There is no id field.
				SysListActivityVo vo = new SysListActivityVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.rank = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Only a reward string follows unikey.
				SysLivenessVo vo = new SysLivenessVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int and reward string.
				SysLuandouGoalRewardVo vo = new SysLuandouGoalRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, then desc before goods_reward, both strings.
				SysLuandouRankRewardVo vo = new SysLuandouRankRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.goods_reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// name, desc and goods strings follow the id and order ints. Then come money_type
				// and price ints, start_time and end_time strings, a sale_type int, a limit string
				// and an effect int. limit is text here but an int in the exchange section.
				SysMallVo vo = new SysMallVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.goods = proto_util.readString(stream);
				vo.money_type = proto_util.readInt(stream);
				vo.price = proto_util.readInt(stream);
				vo.start_time = proto_util.readString(stream);
				vo.end_time = proto_util.readString(stream);
				vo.sale_type = proto_util.readInt(stream);
				vo.limit = proto_util.readString(stream);
				vo.effect = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// A long row where ints, strings and bools alternate often. pre_mapid is a string
				// while pre_taskid right after it is an int, so the two cannot share a reader.
				SysMapVo vo = new SysMapVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.resource = proto_util.readString(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.fight_capacity = proto_util.readInt(stream);
				vo.formula = proto_util.readInt(stream);
				vo.elements_formula = proto_util.readInt(stream);
				vo.monster_ai = proto_util.readInt(stream);
				vo.bgMusic = proto_util.readString(stream);
				vo.bg_sound_effect = proto_util.readString(stream);
				vo.zoom = proto_util.readInt(stream);
				vo.npcList = proto_util.readString(stream);
				vo.trapList = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.pre_mapid = proto_util.readString(stream);
				vo.pre_taskid = proto_util.readInt(stream);
				vo.team_num_min = proto_util.readInt(stream);
				vo.group = proto_util.readInt(stream);
				vo.pk_mode = proto_util.readInt(stream);
				// need_synchronization, skill_limited and adapt are three readBool calls in a row.
				// Adding or removing a bool here would shift ai and every later field.
				vo.need_synchronization = proto_util.readBool(stream);
				vo.skill_limited = proto_util.readBool(stream);
				vo.adapt = proto_util.readBool(stream);
				vo.ai = proto_util.readString(stream);
				vo.withhold_vigour = proto_util.readInt(stream);
				vo.vigour = proto_util.readInt(stream);
				vo.enter_count = proto_util.readInt(stream);
				vo.open_condition = proto_util.readString(stream);
				vo.duration = proto_util.readInt(stream);
				vo.through_con = proto_util.readInt(stream);
				vo.through_data = proto_util.readString(stream);
				vo.through_desc = proto_util.readString(stream);
				vo.evaluation = proto_util.readString(stream);
				vo.enter_condition = proto_util.readString(stream);
				vo.icon_id = proto_util.readInt(stream);
				vo.scene_pos = proto_util.readString(stream);
				vo.can_revive = proto_util.readInt(stream);
				vo.revive_cost = proto_util.readString(stream);
				vo.revive = proto_util.readInt(stream);
				vo.pet_revive = proto_util.readInt(stream);
				vo.embrave = proto_util.readString(stream);
				vo.trans_pos = proto_util.readString(stream);
				vo.world_trans_pos = proto_util.readString(stream);
				vo.monster_words = proto_util.readString(stream);
				// with_trump and can_ride are bools separated by the add_hp string. memo is the
				// last field of the row.
				vo.with_trump = proto_util.readBool(stream);
				vo.add_hp = proto_util.readString(stream);
				vo.can_ride = proto_util.readBool(stream);
				vo.memo = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// level, then quality_1 through quality_4, all ints. The trump mark grow-up
				// section reads the same layout.
				SysMarkGrowUpVo vo = new SysMarkGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.quality_1 = proto_util.readInt(stream);
				vo.quality_2 = proto_util.readInt(stream);
				vo.quality_3 = proto_util.readInt(stream);
				vo.quality_4 = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and attr ints, name and value strings, then lvl_limit, quality and power
				// ints. The order is identical to the trump mark section.
				SysMarkVo vo = new SysMarkVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.attr = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.value = proto_util.readString(stream);
				vo.lvl_limit = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				vo.power = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, name string, image int, attrs string, then repu and gold ints.
				SysMedalVo vo = new SysMedalVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.image = proto_util.readInt(stream);
				vo.attrs = proto_util.readString(stream);
				vo.repu = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// An exp int followed by seven stat strings, from att to flex. In this section the
				// stats are text, not ints.
				SysMedicineGrowUpVo vo = new SysMedicineGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.att = proto_util.readString(stream);
				vo.def = proto_util.readString(stream);
				vo.hp_full = proto_util.readString(stream);
				vo.hit = proto_util.readString(stream);
				vo.dodge = proto_util.readString(stream);
				vo.crit = proto_util.readString(stream);
				vo.flex = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// name is the first field after unikey, followed by icon, silver and need_lvl
				// ints.
				SysMedicineVo vo = new SysMedicineVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.silver = proto_util.readInt(stream);
				vo.need_lvl = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Every field after unikey is read with readInt: lvl, fight_capacity, eight base
				// stats, ten elemental stats, exp and gold, twenty-two in all.
				SysMonsterAdaptRuleVo vo = new SysMonsterAdaptRuleVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.fight_capacity = proto_util.readInt(stream);
				vo.att = proto_util.readInt(stream);
				vo.def = proto_util.readInt(stream);
				vo.hp = proto_util.readInt(stream);
				vo.hit = proto_util.readInt(stream);
				vo.dodge = proto_util.readInt(stream);
				vo.crit = proto_util.readInt(stream);
				vo.flex = proto_util.readInt(stream);
				vo.hurt_re = proto_util.readInt(stream);
				// Elemental fields are read in the order fire, gold, wood, water, earth here,
				// while the monster and equipment sections use gold, wood, water, fire, earth.
				// Each section follows its own order.
				vo.att_fire = proto_util.readInt(stream);
				vo.att_gold = proto_util.readInt(stream);
				vo.att_wood = proto_util.readInt(stream);
				vo.att_water = proto_util.readInt(stream);
				vo.att_earth = proto_util.readInt(stream);
				vo.def_fire = proto_util.readInt(stream);
				vo.def_gold = proto_util.readInt(stream);
				vo.def_wood = proto_util.readInt(stream);
				vo.def_water = proto_util.readInt(stream);
				vo.def_earth = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				SysMonsterAiVo vo = new SysMonsterAiVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.walk_time = proto_util.readInt(stream);
				vo.stand_time = proto_util.readInt(stream);
				vo.attack_interval = proto_util.readInt(stream);
				vo.fight_capacity_influence = proto_util.readInt(stream);
				vo.move_speed_add = proto_util.readInt(stream);
				vo.attack_speed_reduce = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// The largest monster row. Most fields are ints. name, desc, ai_list, skill_ids,
				// drop, goods_normal, shake_screen, the three speak strings, buff_resist and boom
				// are strings, and must_kill, attack_long, active and blood_effect are bools.
				SysMonsterVo vo = new SysMonsterVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.res = proto_util.readInt(stream);
				vo.print = proto_util.readInt(stream);
				vo.weapon = proto_util.readInt(stream);
				vo.is_action_replace = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.element = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				// must_kill and attack_long are bools separated by the type int. damage_cal
				// follows as an int.
				vo.must_kill = proto_util.readBool(stream);
				vo.type = proto_util.readInt(stream);
				vo.attack_long = proto_util.readBool(stream);
				vo.damage_cal = proto_util.readInt(stream);
				vo.camp = proto_util.readInt(stream);
				vo.sex = proto_util.readInt(stream);
				vo.ai_list = proto_util.readString(stream);
				vo.att = proto_util.readInt(stream);
				vo.def = proto_util.readInt(stream);
				vo.hp = proto_util.readInt(stream);
				vo.hit = proto_util.readInt(stream);
				vo.dodge = proto_util.readInt(stream);
				vo.crit = proto_util.readInt(stream);
				vo.flex = proto_util.readInt(stream);
				vo.hurt_re = proto_util.readInt(stream);
				vo.att_gold = proto_util.readInt(stream);
				vo.att_wood = proto_util.readInt(stream);
				vo.att_water = proto_util.readInt(stream);
				vo.att_fire = proto_util.readInt(stream);
				vo.att_earth = proto_util.readInt(stream);
				vo.def_gold = proto_util.readInt(stream);
				vo.def_wood = proto_util.readInt(stream);
				vo.def_water = proto_util.readInt(stream);
				vo.def_fire = proto_util.readInt(stream);
				vo.def_earth = proto_util.readInt(stream);
				vo.def_re = proto_util.readInt(stream);
				vo.hurt = proto_util.readInt(stream);
				vo.stiff_opp = proto_util.readInt(stream);
				vo.stiff_time = proto_util.readInt(stream);
				vo.speed = proto_util.readInt(stream);
				vo.angry_speed = proto_util.readInt(stream);
				vo.angry_last = proto_util.readInt(stream);
				// active is a bool between angry_last and searchLength. The search and range
				// fields after it are ints.
				vo.active = proto_util.readBool(stream);
				vo.searchLength = proto_util.readInt(stream);
				vo.searchStop = proto_util.readInt(stream);
				vo.attackAccuracy = proto_util.readInt(stream);
				vo.attackMovePro = proto_util.readInt(stream);
				vo.cruise_range = proto_util.readInt(stream);
				vo.sight_range = proto_util.readInt(stream);
				vo.track_range = proto_util.readInt(stream);
				vo.ai = proto_util.readInt(stream);
				vo.skill_ids = proto_util.readString(stream);
				vo.unconvent_skill = proto_util.readInt(stream);
				vo.drop = proto_util.readString(stream);
				vo.goods_normal = proto_util.readString(stream);
				vo.sound_dead = proto_util.readInt(stream);
				vo.born_effect = proto_util.readInt(stream);
				vo.born_show = proto_util.readInt(stream);
				vo.shake_screen = proto_util.readString(stream);
				vo.born_type = proto_util.readInt(stream);
				vo.death_type = proto_util.readInt(stream);
				vo.born_show_time = proto_util.readInt(stream);
				vo.hp_count = proto_util.readInt(stream);
				vo.hurt_resist = proto_util.readInt(stream);
				vo.idle_speak = proto_util.readString(stream);
				vo.fight_speak = proto_util.readString(stream);
				vo.death_speak = proto_util.readString(stream);
				vo.hurt_down_resist = proto_util.readInt(stream);
				// Floating_Resist keeps its capitalised name. Like hurt_down_resist before it, it
				// is read as an int.
				vo.Floating_Resist = proto_util.readInt(stream);
				vo.move_ratio = proto_util.readInt(stream);
				vo.buff_resist = proto_util.readString(stream);
				vo.shield_def = proto_util.readInt(stream);
				vo.blood_effect = proto_util.readBool(stream);
				vo.boom = proto_util.readString(stream);
				vo.model_radio = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Uses more readers than most sections: id, model and soul_id with readUInt; type,
				// compound_soul and resolve_soul with readUByte; and DataRead_Ex lists for
				// mount_res, head_pic, model_ratio, att, speed and effect.
				SysMount vo = new SysMount();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.model = proto_util.readUInt(stream);
				vo.mount_res = DataRead_Ex.readLoopUInt(stream);
				vo.head_pic = DataRead_Ex.readLoopUInt(stream);
				vo.model_ratio = DataRead_Ex.readLoopInt(stream);
				// type is a single readUByte, not readInt. The name string begins right after it.
				vo.type = proto_util.readUByte(stream);
				vo.name = proto_util.readString(stream);
				vo.soul_id = proto_util.readUInt(stream);
				vo.compound_soul = proto_util.readUByte(stream);
				vo.resolve_soul = proto_util.readUByte(stream);
				// att uses readLoopUInt2, while speed uses readLoopInt. bone_path and effect are
				// read after these two lists.
				vo.att = DataRead_Ex.readLoopUInt2(stream);
				vo.speed = DataRead_Ex.readLoopInt(stream);
				vo.bone_path = proto_util.readString(stream);
				vo.effect = DataRead_Ex.readLoopUInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Two ints, level and exp. The power and trump grow-up sections read the same
				// pair.
				SysMountGrow vo = new SysMountGrow();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// goods is a DataRead_Ex.readLoopInt list between pro and grade. The grade, plus
				// and plus_every ints depend on that list ending at the right byte.
				SysMountStar vo = new SysMountStar();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.pro = proto_util.readInt(stream);
				vo.goods = DataRead_Ex.readLoopInt(stream);
				vo.grade = proto_util.readInt(stream);
				vo.plus = proto_util.readInt(stream);
				vo.plus_every = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// name comes first, then the npcId int. halfImgAtlas is an int but halfImgSprite
				// is a string; they are followed by model and towards ints, a function string, a
				// title int and a fixspeak string.
				SysNpcVo vo = new SysNpcVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.npcId = proto_util.readInt(stream);
				vo.halfImgAtlas = proto_util.readInt(stream);
				vo.halfImgSprite = proto_util.readString(stream);
				vo.model = proto_util.readInt(stream);
				vo.towards = proto_util.readInt(stream);
				vo.function = proto_util.readString(stream);
				vo.title = proto_util.readInt(stream);
				vo.fixspeak = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id, gold and time, all ints.
				SysOnlineBoxOpen vo = new SysOnlineBoxOpen();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				vo.time = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Five ints: hole, rate, use_item, need_lvl and cost.
				SysOpenHoleVo vo = new SysOpenHoleVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.hole = proto_util.readInt(stream);
				vo.rate = proto_util.readInt(stream);
				vo.use_item = proto_util.readInt(stream);
				vo.need_lvl = proto_util.readInt(stream);
				vo.cost = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// name is the only string. type before it and the seven fields after it, from
				// money to pay_mode, are ints.
				SysPay vo = new SysPay();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.money = proto_util.readInt(stream);
				vo.diamond = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.hot = proto_util.readInt(stream);
				vo.doublebonus = proto_util.readInt(stream);
				vo.bonus = proto_util.readInt(stream);
				vo.pay_mode = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Mostly ints. name, attr and formula are the only strings, with attr in the
				// middle and formula last.
				SysPower vo = new SysPower();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.big_icon = proto_util.readInt(stream);
				vo.down_icon = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				vo.color = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.attr = proto_util.readString(stream);
				vo.self_exp = proto_util.readInt(stream);
				vo.exp_ratio = proto_util.readInt(stream);
				vo.suit = proto_util.readInt(stream);
				vo.formula = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// level and exp ints.
				SysPowerGrowUp vo = new SysPowerGrowUp();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, then order, reward and desc strings. order is text here, unlike the int
				// order fields of other sections.
				SysPowerOrderVo vo = new SysPowerOrderVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.order = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id, type and rate ints, name and info strings, a res int, then cost, reward and
				// desc strings.
				SysPowerStarVo vo = new SysPowerStarVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.rate = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.info = proto_util.readString(stream);
				vo.res = proto_util.readInt(stream);
				vo.cost = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, name, group and effect strings, then a fight_point int. The TianGong
				// suit section reads the same sequence.
				SysPowerSuit vo = new SysPowerSuit();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.group = proto_util.readString(stream);
				vo.effect = proto_util.readString(stream);
				vo.fight_point = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, then diam and gold as strings.
				SysPriceVo vo = new SysPriceVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.diam = proto_util.readString(stream);
				vo.gold = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// goods_re is read with DataRead_Ex.readLoopUInt between the chance and effect
				// ints. gold closes the row.
				SysPurify vo = new SysPurify();
				vo.unikey = proto_util.readUInt(stream);
				vo.star = proto_util.readInt(stream);
				vo.chance = proto_util.readInt(stream);
				vo.goods_re = DataRead_Ex.readLoopUInt(stream);
				vo.effect = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, question string, answer_1 and answer_2 strings, then bingo as an int
				// after both answers.
				SysQuizVo vo = new SysQuizVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.question = proto_util.readString(stream);
				vo.answer_1 = proto_util.readString(stream);
				vo.answer_2 = proto_util.readString(stream);
				vo.bingo = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// maintype and subtype ints, mainid and subid strings, then priority and job ints.
				SysReadyLoadVo vo = new SysReadyLoadVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.maintype = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				vo.mainid = proto_util.readString(stream);
				vo.subid = proto_util.readString(stream);
				vo.priority = proto_util.readInt(stream);
				vo.job = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// attr, star and value, all ints.
				SysRefineryVo vo = new SysRefineryVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.attr = proto_util.readInt(stream);
				vo.star = proto_util.readInt(stream);
				vo.value = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// lvl, value, fake_pro and money ints, followed by a goods string.
				SysRefineVo vo = new SysRefineVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.value = proto_util.readInt(stream);
				vo.fake_pro = proto_util.readInt(stream);
				vo.money = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Field names here are capitalised (JobId, Name, Model, SkillList), except print.
				// Model is a string in this section, while model is an int in the guard and NPC
				// sections.
				SysRoleBaseInfoVo vo = new SysRoleBaseInfoVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.JobId = proto_util.readInt(stream);
				vo.Name = proto_util.readString(stream);
				vo.Model = proto_util.readString(stream);
				vo.print = proto_util.readInt(stream);
				vo.SkillList = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and type ints, then a format string.
				SysRumor vo = new SysRumor();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.format = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and type ints, a name string, then money, price, buy_max and queue ints.
				SysSeedMallVo vo = new SysSeedMallVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.money = proto_util.readInt(stream);
				vo.price = proto_util.readInt(stream);
				vo.buy_max = proto_util.readInt(stream);
				vo.queue = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// normal_gains and rate_gains are strings between lvl and exp_reward. mature_time
				// is the last int.
				SysSeedVo vo = new SysSeedVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.normal_gains = proto_util.readString(stream);
				vo.rate_gains = proto_util.readString(stream);
				vo.exp_reward = proto_util.readInt(stream);
				vo.mature_time = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// day, time and vip ints, then a goods string.
				SysSignVo vo = new SysSignVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.day = proto_util.readInt(stream);
				vo.time = proto_util.readInt(stream);
				vo.vip = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Relies heavily on DataRead_Ex. movement, use_eff, warn_eff, process_eff,
				// call_monster and tar_eff use three kinds of list reader, interleaved with bools
				// and ints, so every field after movement depends on those lists decoding exactly.
				SysSkillActionVo vo = new SysSkillActionVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				// penetrate and immune_control are two bools read before name.
				vo.penetrate = proto_util.readBool(stream);
				vo.immune_control = proto_util.readBool(stream);
				vo.name = proto_util.readString(stream);
				vo.action_id = proto_util.readInt(stream);
				vo.movement = DataRead_Ex.readLoopInt(stream);
				vo.use_eff = DataRead_Ex.readLoopUInt(stream);
				vo.use_eff_can_switch = proto_util.readBool(stream);
				vo.use_eff_need_follow = proto_util.readBool(stream);
				vo.environ_eff = proto_util.readInt(stream);
				vo.warn_eff = DataRead_Ex.readLoopInt(stream);
				// process_eff and call_monster use readLoopInt2. They come directly after
				// warn_eff's readLoopInt and before tar_eff's readLoopUInt.
				vo.process_eff = DataRead_Ex.readLoopInt2(stream);
				vo.call_monster = DataRead_Ex.readLoopInt2(stream);
				vo.tar_eff = DataRead_Ex.readLoopUInt(stream);
				vo.buff_eff = proto_util.readInt(stream);
				vo.bullet_x = proto_util.readInt(stream);
				vo.bullet_y = proto_util.readInt(stream);
				vo.impact_style = proto_util.readInt(stream);
				vo.is_att = proto_util.readBool(stream);
				vo.shake = proto_util.readString(stream);
				vo.bullet_speed = proto_util.readInt(stream);
				// IsBullet is a bool between bullet_speed and BulletType. The remaining fields, up
				// to BulletTravelDistance, are ints.
				vo.IsBullet = proto_util.readBool(stream);
				vo.BulletType = proto_util.readInt(stream);
				vo.check_delay = proto_util.readInt(stream);
				vo.check_time = proto_util.readInt(stream);
				vo.CheckInterval = proto_util.readInt(stream);
				vo.bullet_centre = proto_util.readInt(stream);
				vo.BulletWidth = proto_util.readInt(stream);
				vo.BulletHeight = proto_util.readInt(stream);
				vo.bullet_last = proto_util.readInt(stream);
				vo.BulletTravelDistance = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// The largest skill row. skill_group is read with readUInt and special_data with
				// DataRead_Ex.readLoopUShort, while spcArg, buff_id, sound_id and sound_hit use
				// other DataRead_Ex list readers.
				SysSkillBaseVo vo = new SysSkillBaseVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.position = proto_util.readInt(stream);
				vo.skill_group = proto_util.readUInt(stream);
				vo.change_towards = proto_util.readInt(stream);
				vo.can_follow = proto_util.readBool(stream);
				vo.color = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.job = proto_util.readInt(stream);
				vo.active = proto_util.readBool(stream);
				vo.reset_skillid = proto_util.readInt(stream);
				vo.pre = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.evolve = proto_util.readInt(stream);
				vo.evo_relation = proto_util.readString(stream);
				vo.point = proto_util.readInt(stream);
				vo.beiley = proto_util.readInt(stream);
				vo.skill_lvl = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.subtype = proto_util.readInt(stream);
				// special_data is the only readLoopUShort call in this method. damage_times starts
				// right after it.
				vo.special_data = DataRead_Ex.readLoopUShort(stream);
				vo.damage_times = proto_util.readInt(stream);
				vo.target_type = proto_util.readInt(stream);
				// group is a bool here, whereas group is an int or a string in other sections.
				vo.group = proto_util.readBool(stream);
				vo.target_dir = proto_util.readInt(stream);
				vo.cover_width = proto_util.readInt(stream);
				vo.cover_height = proto_util.readInt(stream);
				vo.Floating_Value = proto_util.readInt(stream);
				vo.stiff_pro = proto_util.readInt(stream);
				vo.destroy_shield = proto_util.readInt(stream);
				vo.back_dis = proto_util.readInt(stream);
				vo.mon_spacing = proto_util.readInt(stream);
				vo.target_num = proto_util.readInt(stream);
				vo.need_type = proto_util.readInt(stream);
				vo.need_value = proto_util.readInt(stream);
				vo.att_type = proto_util.readInt(stream);
				vo.key = proto_util.readInt(stream);
				vo.value = proto_util.readInt(stream);
				vo.data_per = proto_util.readInt(stream);
				vo.blood_per = proto_util.readInt(stream);
				vo.data_fixed = proto_util.readInt(stream);
				vo.cd_public = proto_util.readInt(stream);
				vo.cd = proto_util.readInt(stream);
				// need_slow_speed and can_break, and later shake and need_keep, are bools placed
				// among ints. Their positions must match the writer exactly.
				vo.need_slow_speed = proto_util.readBool(stream);
				vo.warn_time = proto_util.readInt(stream);
				vo.can_break = proto_util.readBool(stream);
				vo.warn_prolong_time = proto_util.readInt(stream);
				vo.warn_eff = proto_util.readInt(stream);
				vo.release_delay = proto_util.readInt(stream);
				vo.spcID = proto_util.readInt(stream);
				vo.spcArg = DataRead_Ex.readLoopInt(stream);
				vo.buff_condition = proto_util.readInt(stream);
				vo.buff_target = proto_util.readInt(stream);
				vo.buff_id = DataRead_Ex.readLoopInt(stream);
				// sound_id uses readLoopUInt2 and sound_hit uses readLoopUInt, back to back.
				vo.sound_id = DataRead_Ex.readLoopUInt2(stream);
				vo.sound_hit = DataRead_Ex.readLoopUInt(stream);
				vo.hit_type = proto_util.readInt(stream);
				vo.shake = proto_util.readBool(stream);
				vo.need_keep = proto_util.readBool(stream);
				vo.scale = proto_util.readInt(stream);
				vo.shield_ratio = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// start_time, end_time and special strings, a week_hot int, then today_hot as a
				// string.
				SysSoulChest vo = new SysSoulChest();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.start_time = proto_util.readString(stream);
				vo.end_time = proto_util.readString(stream);
				vo.special = proto_util.readString(stream);
				vo.week_hot = proto_util.readInt(stream);
				vo.today_hot = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// level_name and step_name are strings, each following its int (level, step).
				// need_item and attr are strings as well.
				SysSpiritVo vo = new SysSpiritVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.level_name = proto_util.readString(stream);
				vo.step = proto_util.readInt(stream);
				vo.step_name = proto_util.readString(stream);
				vo.att_name = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.spirit_point = proto_util.readInt(stream);
				vo.need_item = proto_util.readString(stream);
				vo.lvl_need = proto_util.readInt(stream);
				vo.attr = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// cell_number is an int, but the twelve strings cell_1 to cell_12 are always read
				// regardless of its value. For example, cell_number 3 still reads all twelve, so
				// it never changes the row length.
				SysStoresVo vo = new SysStoresVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.cell_number = proto_util.readInt(stream);
				vo.talk = proto_util.readString(stream);
				vo.cell_1 = proto_util.readString(stream);
				vo.cell_2 = proto_util.readString(stream);
				vo.cell_3 = proto_util.readString(stream);
				vo.cell_4 = proto_util.readString(stream);
				vo.cell_5 = proto_util.readString(stream);
				vo.cell_6 = proto_util.readString(stream);
				vo.cell_7 = proto_util.readString(stream);
				vo.cell_8 = proto_util.readString(stream);
				vo.cell_9 = proto_util.readString(stream);
				vo.cell_10 = proto_util.readString(stream);
				vo.cell_11 = proto_util.readString(stream);
				vo.cell_12 = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// strenlvl int, silver and solid strings, then a success int.
				SysStrenthVo vo = new SysStrenthVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.strenlvl = proto_util.readInt(stream);
				vo.silver = proto_util.readString(stream);
				vo.solid = proto_util.readString(stream);
				vo.success = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, name string, then lvl, number, icon and star ints.
				SysStrongerVo vo = new SysStrongerVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.number = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.star = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// monster, map, type and summon_price ints sit between name and the two reward
				// strings. summon_time and live_time follow, and drop_debris, a string, closes the
				// row.
				SysSummonBossVo vo = new SysSummonBossVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.monster = proto_util.readInt(stream);
				vo.map = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.summon_price = proto_util.readInt(stream);
				vo.summon_reward = proto_util.readString(stream);
				vo.first_reward = proto_util.readString(stream);
				vo.summon_time = proto_util.readInt(stream);
				vo.live_time = proto_util.readInt(stream);
				vo.drop_debris = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Several fields use readUInt instead of readInt: npcStart, npcEnd, pre_task,
				// next_task, give_goods and talk. npcMid is a string between the two uint NPC
				// fields.
				SysTask vo = new SysTask();
				vo.unikey = proto_util.readUInt(stream);
				vo.taskId = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.npcStart = proto_util.readUInt(stream);
				vo.npcMid = proto_util.readString(stream);
				vo.npcEnd = proto_util.readUInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.trace_accept = proto_util.readString(stream);
				vo.trace_uncom = proto_util.readString(stream);
				vo.trace_com = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subType = proto_util.readInt(stream);
				vo.ins_req = proto_util.readString(stream);
				// processShow is a bool between the ins_req and talk_accept strings.
				vo.processShow = proto_util.readBool(stream);
				vo.talk_accept = proto_util.readString(stream);
				vo.talk_com = proto_util.readString(stream);
				vo.talk_mid = proto_util.readString(stream);
				vo.pre_task = proto_util.readUInt(stream);
				vo.next_task = proto_util.readUInt(stream);
				vo.give_goods = proto_util.readUInt(stream);
				vo.talk_uncom = proto_util.readString(stream);
				vo.level = proto_util.readString(stream);
				vo.accept_icon = proto_util.readInt(stream);
				vo.uncom_icon = proto_util.readInt(stream);
				vo.com_icon = proto_util.readInt(stream);
				vo.times = proto_util.readInt(stream);
				vo.kill_monster = proto_util.readString(stream);
				vo.talk = proto_util.readUInt(stream);
				vo.req = proto_util.readString(stream);
				vo.exp = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				vo.diam = proto_util.readInt(stream);
				vo.spirit = proto_util.readInt(stream);
				vo.star = proto_util.readInt(stream);
				// ir_pro_limit is the row's second bool, between star and item_reward.
				// guild_mon_exp is the last int.
				vo.ir_pro_limit = proto_util.readBool(stream);
				vo.item_reward = proto_util.readString(stream);
				vo.guild_exp = proto_util.readInt(stream);
				vo.guild_con = proto_util.readInt(stream);
				vo.guild_mon_exp = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int and three strings: mon, reward_show and first_reward.
				SysTeamDungeonVo vo = new SysTeamDungeonVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.mon = proto_util.readString(stream);
				vo.reward_show = proto_util.readString(stream);
				vo.first_reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Same field sequence as the daily buff section: id, type, name and desc.
				SystemBuffVo vo = new SystemBuffVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and map_id ints, a name string, then show, stage, layer and next ints, a
				// goods string, and spirit_point, soul_point and rec_ability ints.
				SysThroughVo vo = new SysThroughVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.map_id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.show = proto_util.readInt(stream);
				vo.stage = proto_util.readInt(stream);
				vo.layer = proto_util.readInt(stream);
				vo.next = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				vo.spirit_point = proto_util.readInt(stream);
				vo.soul_point = proto_util.readInt(stream);
				vo.rec_ability = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// level, exp and ratio ints, one more int than the mount, power and trump grow-up
				// rows.
				SysTianGongGrowUpVo vo = new SysTianGongGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.ratio = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Same layout as the power suit section: id, name, group, effect and fight_point.
				SysTianGongSuitVo vo = new SysTianGongSuitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.group = proto_util.readString(stream);
				vo.effect = proto_util.readString(stream);
				vo.fight_point = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, name string, lvl int.
				SysTianGongVo vo = new SysTianGongVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.lvl = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// lvl int, then interval, content and tips strings. interval is text here but an
				// int in the trap section.
				SysTipsVo vo = new SysTipsVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.interval = proto_util.readString(stream);
				vo.content = proto_util.readString(stream);
				vo.tips = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and type ints, name and intro strings, a res_id int, border_color and attr
				// strings, a capacity int, a condition string and a last_time int.
				SysTitleVo vo = new SysTitleVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.intro = proto_util.readString(stream);
				vo.res_id = proto_util.readInt(stream);
				vo.border_color = proto_util.readString(stream);
				vo.attr = proto_util.readString(stream);
				vo.capacity = proto_util.readInt(stream);
				vo.condition = proto_util.readString(stream);
				vo.last_time = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and gold_reward ints, then desc and goods_reward strings.
				SysTopFightRewardVo vo = new SysTopFightRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.goods_reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// towards is a DataRead_Ex.readLoopInt list between sub_type and level. name is
				// the last field.
				SysTransPosVo vo = new SysTransPosVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.sub_type = proto_util.readInt(stream);
				vo.towards = DataRead_Ex.readLoopInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// print is read with readUInt here, while it is readInt in the equipment, guard,
				// monster and role sections. recycle and show_name are bools at the end of the
				// row.
				SysTrapVo vo = new SysTrapVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.subType = proto_util.readInt(stream);
				vo.delay = proto_util.readInt(stream);
				vo.interval = proto_util.readInt(stream);
				vo.range = proto_util.readInt(stream);
				vo.data = proto_util.readString(stream);
				vo.res = proto_util.readInt(stream);
				vo.print = proto_util.readUInt(stream);
				vo.recycle = proto_util.readBool(stream);
				vo.show_name = proto_util.readBool(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int and four strings: place, award, order and other_award.
				SysTreasure vo = new SysTreasure();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.place = proto_util.readString(stream);
				vo.award = proto_util.readString(stream);
				vo.order = proto_util.readString(stream);
				vo.other_award = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// level and exp ints, the same as the mount and power grow-up rows.
				SysTrumpGropUp vo = new SysTrumpGropUp();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Same layout as the mark grow-up section: level, then four quality ints.
				SysTrumpMarkGrowUpVo vo = new SysTrumpMarkGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.quality_1 = proto_util.readInt(stream);
				vo.quality_2 = proto_util.readInt(stream);
				vo.quality_3 = proto_util.readInt(stream);
				vo.quality_4 = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Same layout as the mark section: id, attr, name, value, lvl_limit, quality and
				// power.
				SysTrumpMarkVo vo = new SysTrumpMarkVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.attr = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.value = proto_util.readString(stream);
				vo.lvl_limit = proto_util.readInt(stream);
				vo.quality = proto_util.readInt(stream);
				vo.power = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// name string, icon int, intro string, type int, contents string and effect_skill
				// int. There is no id field.
				SysTrumpSuit vo = new SysTrumpSuit();
				vo.unikey = proto_util.readUInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon = proto_util.readInt(stream);
				vo.intro = proto_util.readString(stream);
				vo.type = proto_util.readInt(stream);
				vo.contents = proto_util.readString(stream);
				vo.effect_skill = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id is read with readUInt. compound_soul and resolve_soul are strings here,
				// unlike the readUByte fields of the mount section, and control is the only bool.
				SysTrumpVo vo = new SysTrumpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.model = proto_util.readInt(stream);
				vo.trump_res = proto_util.readInt(stream);
				vo.is_action_replace = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.talent_skill = proto_util.readInt(stream);
				vo.icon = proto_util.readInt(stream);
				vo.title = proto_util.readInt(stream);
				vo.desc = proto_util.readString(stream);
				vo.type_desc = proto_util.readString(stream);
				vo.soul_id = proto_util.readInt(stream);
				vo.control = proto_util.readBool(stream);
				vo.born_star = proto_util.readInt(stream);
				vo.compound_soul = proto_util.readString(stream);
				vo.resolve_soul = proto_util.readString(stream);
				vo.evolve = proto_util.readString(stream);
				vo.normal_skill = proto_util.readString(stream);
				vo.speed = proto_util.readInt(stream);
				// From mp_full through def_earth every stat is a string, twenty-one in a row.
				// embed_item and advance follow, also as strings.
				vo.mp_full = proto_util.readString(stream);
				vo.att = proto_util.readString(stream);
				vo.def = proto_util.readString(stream);
				vo.hp_full = proto_util.readString(stream);
				vo.hit = proto_util.readString(stream);
				vo.dodge = proto_util.readString(stream);
				vo.crit = proto_util.readString(stream);
				vo.flex = proto_util.readString(stream);
				vo.hurt_re = proto_util.readString(stream);
				vo.def_re = proto_util.readString(stream);
				vo.hurt = proto_util.readString(stream);
				vo.att_gold = proto_util.readString(stream);
				vo.att_wood = proto_util.readString(stream);
				vo.att_water = proto_util.readString(stream);
				vo.att_fire = proto_util.readString(stream);
				vo.att_earth = proto_util.readString(stream);
				vo.def_gold = proto_util.readString(stream);
				vo.def_wood = proto_util.readString(stream);
				vo.def_water = proto_util.readString(stream);
				vo.def_fire = proto_util.readString(stream);
				vo.def_earth = proto_util.readString(stream);
				vo.embed_item = proto_util.readString(stream);
				vo.advance = proto_util.readString(stream);
				vo.model_radio = proto_util.readInt(stream);
				vo.show_angle = proto_util.readInt(stream);
				vo.aptitude = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// type and vip ints, then a value string.
				SysVipDroitVo vo = new SysVipDroitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.vip = proto_util.readInt(stream);
				vo.value = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and vip ints, a describe string, an exp int and a reward string.
				SysVipInfoVo vo = new SysVipInfoVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.vip = proto_util.readInt(stream);
				vo.describe = proto_util.readString(stream);
				vo.exp = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Four strings after unikey: pos1, pos2, pos3 and alternate.
				SysVipMallLimitVo vo = new SysVipMallLimitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.pos1 = proto_util.readString(stream);
				vo.pos2 = proto_util.readString(stream);
				vo.pos3 = proto_util.readString(stream);
				vo.alternate = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// type is read before id here. name is the only string among the first twelve
				// fields; avatar, buy_group and show_time strings close the row.
				SysVipMallVo vo = new SysVipMallVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.icon_big = proto_util.readInt(stream);
				vo.money = proto_util.readInt(stream);
				vo.former_price = proto_util.readInt(stream);
				vo.curr_price = proto_util.readInt(stream);
				vo.mark = proto_util.readInt(stream);
				vo.buy_max = proto_util.readInt(stream);
				vo.queue = proto_util.readInt(stream);
				vo.giving = proto_util.readInt(stream);
				vo.small_type = proto_util.readInt(stream);
				vo.avatar = proto_util.readString(stream);
				vo.buy_group = proto_util.readString(stream);
				vo.show_time = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// lvl and wand_count ints, then a prize string.
				SysWandVo vo = new SysWandVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.wand_count = proto_util.readInt(stream);
				vo.prize = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id and time are read with readUInt, followed by seven strings from monday to
				// sunday.
				SysWeekActivityVo vo = new SysWeekActivityVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readUInt(stream);
				vo.time = proto_util.readUInt(stream);
				vo.monday = proto_util.readString(stream);
				vo.tuesday = proto_util.readString(stream);
				vo.wednesday = proto_util.readString(stream);
				vo.thursday = proto_util.readString(stream);
				vo.friday = proto_util.readString(stream);
				vo.saturday = proto_util.readString(stream);
				vo.sunday = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// time is a readLoopInt list and show_reward a readLoopUInt list. They are the
				// last two reads of the row.
				SysWildBossVo vo = new SysWildBossVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.map = proto_util.readInt(stream);
				vo.name = proto_util.readString(stream);
				vo.hard = proto_util.readInt(stream);
				vo.max_harm = proto_util.readInt(stream);
				vo.monster = proto_util.readInt(stream);
				vo.time = DataRead_Ex.readLoopInt(stream);
				vo.show_reward = DataRead_Ex.readLoopUInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id, lvl and pro ints, a goods string, a wing int and an att string.
				SysWingAwakeVo vo = new SysWingAwakeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.lvl = proto_util.readInt(stream);
				vo.pro = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				vo.wing = proto_util.readInt(stream);
				vo.att = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, att and desc strings, a direction int and a resolve string.
				SysWingChangeVo vo = new SysWingChangeVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.att = proto_util.readString(stream);
				vo.desc = proto_util.readString(stream);
				vo.direction = proto_util.readInt(stream);
				vo.resolve = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// hp, att, def and gold ints, a goods string, a wing int and a grow string. att is
				// an int here but a string in the wing awake and wing change sections.
				SysWingGrowVo vo = new SysWingGrowVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.hp = proto_util.readInt(stream);
				vo.att = proto_util.readInt(stream);
				vo.def = proto_util.readInt(stream);
				vo.gold = proto_util.readInt(stream);
				vo.goods = proto_util.readString(stream);
				vo.wing = proto_util.readInt(stream);
				vo.grow = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int, five strings from condition to receive_explain, then a wing_id int.
				SysWingSendVo vo = new SysWingSendVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.condition = proto_util.readString(stream);
				vo.reward = proto_util.readString(stream);
				vo.title = proto_util.readString(stream);
				vo.reward_explain = proto_util.readString(stream);
				vo.receive_explain = proto_util.readString(stream);
				vo.wing_id = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// id int and reward string.
				SysWorldbossRewardVo vo = new SysWorldbossRewardVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.id = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// Five ints: level, exp, exp_reward, gold_reward and cost.
				SysZifuGrowUpVo vo = new SysZifuGrowUpVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.level = proto_util.readInt(stream);
				vo.exp = proto_util.readInt(stream);
				vo.exp_reward = proto_util.readInt(stream);
				vo.gold_reward = proto_util.readInt(stream);
				vo.cost = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// num, attack_limit and loss_limit ints.
				SysZifuLimitVo vo = new SysZifuLimitVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.num = proto_util.readInt(stream);
				vo.attack_limit = proto_util.readInt(stream);
				vo.loss_limit = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// lvl_gap, exp_ratio and gold_ratio ints.
				SysZifuRobberyVo vo = new SysZifuRobberyVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.lvl_gap = proto_util.readInt(stream);
				vo.exp_ratio = proto_util.readInt(stream);
				vo.gold_ratio = proto_util.readInt(stream);
				tdic108.Add(vo.unikey, vo);
				}
			// Final section header. No further key string is read after this section's loop.
			filename108 = proto_util.readString(stream);
			tdic108 = new Dictionary<uint, object>();
			dic.Add(filename108, tdic108);

			maxline108 = proto_util.readUShort(stream);
			for(int i=0; i<maxline108; i++)
			{
				// order, type and value ints, then reward and prompt strings.
				SysZifuUnlockVo vo = new SysZifuUnlockVo();
				vo.unikey = proto_util.readUInt(stream);
				vo.order = proto_util.readInt(stream);
				vo.type = proto_util.readInt(stream);
				vo.value = proto_util.readInt(stream);
				vo.reward = proto_util.readString(stream);
				vo.prompt = proto_util.readString(stream);
				tdic108.Add(vo.unikey, vo);
				}
				// Returns once the last section has been read. The stream position is never
				// compared with its length, so trailing bytes are ignored and a buffer with extra
				// data still decodes.
				return dic;
			}
   }
}
