/*
 * Exchange row: reward, higher and needed item strings and a limit.
 */
namespace com.game.data
{
    public class SysExchangeVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string rewarditemid;
        public string higheritemid;
        public string needs;
        public int limit;
    }
}
