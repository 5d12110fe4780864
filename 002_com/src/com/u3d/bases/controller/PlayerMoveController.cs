/*
 * Movement controller of a player: the float and push handling of MoveControllerBase.
 */
namespace com.u3d.bases.controller
{
    public class PlayerMoveController : MoveControllerBase
    {
    }
}
