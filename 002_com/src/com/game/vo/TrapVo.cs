/*
 * Describes a trap entity on top of the shared role data. It holds a config id, a delay and a
 * script-control flag, and fetches the matching trap config row from the data manager when first
 * asked.
 */
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game;

namespace com.game.vo
{
    public class TrapVo : BaseRoleVo
    {
        public enum TrapVoIdType
        {
            TYPE_SOLID = 1,//实心物件
            TYPE_LOCK = 2,//时空封锁
            TYPE_THING = 3,//物件
            TYPE_BUFF = 4,//buff
            TYPE_CANDY = 5,
            TYPE_COLLECTION = 6,//采集点
            TYPE_SKYDROPITEM = 7, //天空下物件
            TYPE_RESOURCE_FIGHT = 8,   //守护资源战斗
        }

        private SysTrapVo _sysTrapVo;
        public uint TrapId = 0;
        public float delay;

        public bool NeedControlScript = true;

        public SysTrapVo SysTrapVo
        {
            get
            {
                // The row is looked up by TrapId only once and then cached, so changing TrapId
                // afterwards keeps the old row.
                if (_sysTrapVo == null)
                {
                    _sysTrapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(TrapId);
                }
                return _sysTrapVo;
            }
        }
    }
}
