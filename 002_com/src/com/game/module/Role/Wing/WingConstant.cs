/*
 * Condition codes 1 to 4 for sending a wing, based on level, day, VIP level or wing level.
 */
namespace com.game.module.Role.Wing
{
    public class WingConstant
    {
        public const int SendWingCondition_LV = 1;
        public const int SendWingCondition_DAY = 2;
        public const int SendWingCondition_VipLv = 3;
        public const int SendWingCondition_WingLv = 4;


    }
}
