/*
 * A role's stats by the numbers the server and the config records give them (PropertyConst's numbering).
 */
namespace com.game.utils
{
    public enum AttributeType
    {
        Hp = 1,
        Mp = 2,
        Att = 3,
        Def = 4,
        Hit = 5,
        Dodge = 6,
        Crit = 7,
        Flex = 8,
        HurtRe = 9,
        DefRe = 10,
        Hurt = 11,
        AttGold = 12,
        AttWood = 13,
        AttWater = 14,
        AttFire = 15,
        AttEarth = 16,
        DefGold = 17,
        DefWood = 18,
        DefWater = 19,
        DefFire = 20,
        DefEarth = 21,
        Speed = 22,
        AttSpeed = 23,
        CurHp = 24,
        CurMp = 25
    }
}
