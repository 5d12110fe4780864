/*
 * Holds four int ids, commented as three alchemy levels and a one-click ten-level strengthen.
 */
namespace com.game.consts
{
    public class VIPDroitConst
    {
        public const int AlchemyLevel1 = 16; //战力之星炼丹等级1
        public const int AlchemyLevel2 = 17; //战力之星炼丹等级2
        public const int AlchemyLevel3 = 18; //战力之星炼丹等级3
        public const int Strengthen_ten = 23; //一键强化10级
    }
}
