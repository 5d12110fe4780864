/*
 * Looks up the effect id and goal text for a map id; these are shown in the stage goal banner.
 */
namespace Assets.Scripts.com.game.module.CopyTarget
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;

    public class CopyTargetModel : BaseMode<CopyTargetModel>
    {
        public string getCopyTargetTypeEffectId(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null)
            {
                // through_con indexes this table: 0 gives an empty id and 2 gives the third entry.
                // Its value must stay within 0 to 8.
                string[] strArray1 = new string[] { string.Empty, "30006", "30008", "30004", "30007", "30003", "30005", "30051", "30052" };
                return strArray1[mapVo.through_con];
            }
            // An unknown map id yields an empty string from both lookups.
            return string.Empty;
        }

        public string getCopyTargetDesc(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null)
            {
                return mapVo.through_desc;
            }
            return string.Empty;
        }
    }
}
