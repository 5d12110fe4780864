/*
 * Holds one integer speed, 4, for the player's hurt knockback movement.
 */
namespace com.game.consts
{
    public class SpeedConst
    {
        public const int PlayerHurtBackMoveSpeed = 4;
    }
}
