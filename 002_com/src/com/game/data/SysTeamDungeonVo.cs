/*
 * Team dungeon row keyed by id: a monster string plus display reward and first reward strings.
 */
using UnityEngine;
using com.game.utils;

namespace com.game.data
{
    public class SysTeamDungeonVo
    {
        public uint unikey;
        public int id;
        public string mon;
        public string reward_show;
        public string first_reward;
    }
}
