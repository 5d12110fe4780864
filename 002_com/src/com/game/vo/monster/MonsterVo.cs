/*
 * A monster on the map: its config row (MonsterVO, looked up when monsterId is set), its shield
 * and, for monsters that keep hatred, the roles it hates in the order they were added.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    public class MonsterVo : BaseRoleVo
    {
        public SysMonsterVo MonsterVO;
        public int CurSheldDef;
        public bool SheldLock;
        public bool isHaveHatred;
        public List<Hatred> HatredValues = new List<Hatred>();
        private uint _monsterId;

        public uint monsterId
        {
            get { return _monsterId; }
            set
            {
                _monsterId = value;
                MonsterVO = BaseDataMgr.instance.GetDataById<SysMonsterVo>(value);
            }
        }

        public static uint long2int(ulong id)
        {
            return (uint)id;
        }

        public void AddHatred(ActionDisplay display)
        {
            if (display == null)
                return;
            Hatred hatred = new Hatred();
            hatred.type = display is PetDisplay ? EntityType.TYPE_PET : EntityType.TYPE_HERO;
            hatred.id = display.GetVo().Id;
            HatredValues.Add(hatred);
        }
    }
}
