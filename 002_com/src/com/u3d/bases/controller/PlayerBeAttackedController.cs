/*
 * Hit controller of a player: the hit effects and stiffness of BeAttackedControllerBase.
 */
namespace com.u3d.bases.controller
{
    public class PlayerBeAttackedController : BeAttackedControllerBase
    {
    }
}
