/*
 * Fight reward row: diamond, gold and arena amounts as ints, with goods rewards kept as one
 * unparsed string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysFightReward
    {
        public uint unikey;
        public int diam_reward;
        public int gold_reward;
        public int arena_reward;
        public string goods_reward;
    }
}
