/*
 * The other players on the map (and the followers a pet's skill calls), by id: addPlayer and
 * addFollow show them, removePlayer and removeFollow take them away.
 */
using System.Collections.Generic;
using com.game.module.battle;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;

namespace com.game.module.map
{
    public class PlayerMgr
    {
        public static PlayerMgr instance = new PlayerMgr();

        /// <summary>
        /// Players and followers share this one table keyed by id; only followMasterId tells a
        /// follower apart.
        /// </summary>
        private readonly Dictionary<ulong, PlayerVo> _players = new Dictionary<ulong, PlayerVo>();

        public void addPlayer(PlayerVo vo)
        {
            // Removing first means that a repeated id replaces the old entry and takes away the
            // display that AppMap.GetPlayer finds for it.
            removePlayer(vo.Id);
            _players[vo.Id] = vo;
            AppMap.Instance.CreatePlayer(vo);
            // Only players raise MAP_PLAYER_ADD for MapMode's listeners; addFollow raises nothing.
            Singleton<MapMode>.Instance.DataUpdate((int)MapEvent.MAP_PLAYER_ADD);
        }

        public void addFollow(PlayerVo vo)
        {
            removePlayer(vo.Id);
            _players[vo.Id] = vo;
            AppMap.Instance.CreateFollow(vo);
        }

        public void removePlayer(ulong id)
        {
            // An id that is not in the table does nothing, not even a display lookup.
            if (!_players.Remove(id))
                return;
            AppMap.Instance.remove(AppMap.Instance.GetPlayer(id.ToString()));
        }

        public void removeFollow(ulong id, ulong masterId)
        {
            PlayerVo vo;
            // A follower goes only when its followMasterId matches masterId, so one master cannot
            // remove another's follower.
            if (_players.TryGetValue(id, out vo) && vo.followMasterId == masterId)
                removePlayer(id);
        }

        public void removeFollowsByMaster(ulong masterId)
        {
            // A copy of the values is walked because removePlayer changes the dictionary, and
            // changing it during a direct enumeration would throw.
            foreach (PlayerVo vo in new List<PlayerVo>(_players.Values))
            {
                if (vo.followMasterId == masterId)
                    removePlayer(vo.Id);
            }
        }

        public PlayerVo getPlayer(ulong id)
        {
            PlayerVo vo;
            return _players.TryGetValue(id, out vo) ? vo : null;
        }

        public PlayerVo getOnePlayer()
        {
            // Gives whichever vo the dictionary enumerates first, or null when it is empty.
            foreach (PlayerVo vo in _players.Values)
                return vo;
            return null;
        }

        /// <summary>
        /// The living players of another fight camp than the player's.
        /// </summary>
        public int GetEnemyNum()
        {
            int num = 0;
            foreach (PlayerVo vo in _players.Values)
            {
                // Followers in the table count as well when their camp differs and their CurHp is
                // above zero.
                if (vo.fightCamp != MeVo.instance.fightCamp && vo.CurHp > 0)
                    num++;
            }
            return num;
        }

        public void ChangeAllPlayerGuardVisible()
        {
            if (AppMap.Instance.me != null)
                AppMap.Instance.me.GetVo().DataUpdate(50002);
            foreach (PlayerDisplay display in AppMap.Instance.playerList)
                display.GetVo().DataUpdate(50002);
        }

        public void Clear()
        {
            // Empties only the table; no display is taken off the map.
            _players.Clear();
        }
    }
}
