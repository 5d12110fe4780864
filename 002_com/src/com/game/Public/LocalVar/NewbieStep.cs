/*
 * The newbie steps, in the order a new player goes through them; each number names the step in
 * its LocalVarConst.NEWBIE_STEP_SEND flag.
 */
namespace com.game.Public.LocalVar
{
    public enum NewbieStep : ushort
    {
        GO_TO_KIDERSHIP_GUIDE = 1,
        GO_TO_GUIDE,
        SELECT_CHAR_GUIDE,
        CREATE_CHAR_GUIDE,
        CREATE_GUIDE,
        CREATE_ING_GUIDE,
        GO_TO_COPY,
        INTO_COPY,
        KILL_MONSTER,
        BACK_TO_MAINCITY,
        BACK_TO_MAINCITY_ING,
        OPEN_SHOP,
        SHOP_MAKE_SURE,
        GO_TO_EQUIP_GUIDE,
        EQUIP_BESTUDY,
        EQUIP_WEAR,
        EQUIP_LEVEL_UP,
        EQUIP_QUALITY_UP,
        EQUIP_QUALITY_DONE
    }
}
