/*
 * Companion role data: guardID selects a SysGuardVo that is fetched from BaseDataMgr on first read
 * and fetched again whenever the cached record's id no longer matches guardID.
 */
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
	public class GuardVo : BaseRoleVo
	{
		public int guardID;

		private SysGuardVo _sysGuardVo;

        public SysGuardVo SysGuardVo
		{
			get
			{
				if (this._sysGuardVo == null || this._sysGuardVo.id != this.guardID)
				{
                    this._sysGuardVo = BaseDataMgr.instance.GetDataById<SysGuardVo>((uint)this.guardID);
				}
				return this._sysGuardVo;
			}
            set { this._sysGuardVo = value; }
		}

		public PlayerDisplay MasterDisplay;
	}
}
