/*
 * Holds the monster type codes and builds a monster's display label from its level and name.
 */
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
namespace Assets.Scripts.com.game.consts
{
    class MonsterConst
    {
        //type 怪物类型(1:普通怪,2:精英怪,3:boss)
        public const int TypeMonster = 1;
        public const int TypeElite = 2;
        public const int TypeBoss = 3;


        public static string MonsterName(SysMonsterVo monster)
        {
            // Quality 3 adds the element name in brackets and puts two spaces between parts, as
            // "[element]  Lv.10  name"; any other quality gives "Lv.10 name".
            if (monster.quality == 3)
            {
                return "[" + UIUtils.ElementName(monster.element) + "]" + "  " + "Lv." + monster.lvl + "  " + monster.name;
            }
            return "Lv." + monster.lvl + " " + monster.name;
         
        }
    }
}
