/*
 * Death check of a player: when its health drops to 0 the player dies.
 */
namespace com.u3d.bases.controller
{
    public class PlayerDeathController : DeathController
    {
        private uint _lastHp = 1;

        protected override void CheckDeath()
        {
            if (MeBaseRoleVo == null)
                return;
            uint hp = MeBaseRoleVo.CurHp;
            if (hp == 0 && _lastHp > 0)
                MeController.DoDeath();
            _lastHp = hp;
        }
    }
}
