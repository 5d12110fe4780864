/*
 * Codes that MapMode.dataUpdated sends about a fight map: its time left changed, a player came in,
 * the map's fight is over.
 */
namespace com.game.module.battle
{
    public enum MapEvent
    {
        REMAIN = 2,
        MAP_PLAYER_ADD = 40004,
        EVENT_COMPLETED = 40006
    }
}
