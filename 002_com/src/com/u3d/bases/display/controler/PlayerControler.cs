/*
 * Controller of a player on the map: an ActionControler whose vo is a PlayerVo.
 */
using com.game.vo;

namespace com.u3d.bases.display.controler
{
    public class PlayerControler : ActionControler
    {
        /// <summary>
        /// Seconds gathered towards the next mana refill.
        /// </summary>
        protected float AccuTime;

        public PlayerVo MePlayerVo
        {
            get { return Me.GetVo() as PlayerVo; }
        }
    }
}
