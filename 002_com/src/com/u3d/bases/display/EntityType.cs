/*
 * Display types (DisplayVo.Type) of the fighting roles, as GameMap gives them: the hero, monsters
 * and the pets (trumps) on the map. A hatred entry keeps one with the role's id.
 */
namespace com.u3d.bases.display
{
    public class EntityType
    {
        public const int TYPE_HERO = 100;
        public const int MONSTER = 400;
        public const int TYPE_MONSTER_BOSS = 400;
        public const int TYPE_PET = 402;
        public const int MONSTER_TRUMP = 402;
    }
}
