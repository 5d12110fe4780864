/*
 * Resolves the current map's type from its id and passes it to the type-based check, which decides
 * whether a function can be used.
 */
using UnityEngine;
using com.game.data;

namespace com.game.manager
{
    public class SysFunMgr
    {

        public SysFunMgr()
        {

        }

        public static SysFunMgr instance = new SysFunMgr();

        /**
         * 功能是否可用
         * @param sysFunId
         * @return 
         * 
         */
        public bool operable(string sysFunId)
        {
			uint mapId = AppMap.Instance.mapParser.MapId;
            int mapType = BaseDataMgr.instance.GetMapVo(mapId).type;
            return this.operable(mapType,sysFunId);
        }

        public bool operable(int mapType, string sysFunId)
        {
            // Ignores both arguments, so every function is allowed on every map.
            return true;
        }


    }
}
