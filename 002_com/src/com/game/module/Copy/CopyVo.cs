/*
 * Field-only record for one stage: ids, parent id, name, x/y position, icon, animation, remark,
 * level, vigour and three goods ids.
 */
namespace Com.Game.Module.Copy
{
	public class CopyVo
	{
		public uint mapId;

		public uint unikey;

		public string subIdlist;

		public int parentId;

		public string name;

		public int x;

		public int y;

		public string icon;

		public string anim;

		public string remark;

		public int lvl;

		public int vigour;

		public int goodsId1;

		public int goodsId2;

		public int goodsId3;

		public CopyVo()
		{
		}
	}
}
