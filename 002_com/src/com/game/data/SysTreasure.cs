/*
 * Treasure row: place, award, order and other award strings.
 */
namespace com.game.data
{
    public class SysTreasure
    {
        public uint unikey;
        public int id;
        public string place;
        public string award;
        public string order;
        public string other_award;
    }
}
