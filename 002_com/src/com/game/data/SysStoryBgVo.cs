/*
 * Serializable story background row: bgId with a half-background atlas id and sprite name.
 */
using UnityEngine;


namespace com.game.data
{
    using System;

    [Serializable]
    public class SysStoryBgVo
    {
        public uint unikey;
        public int bgId;
        public int halfBgAtlas;
        public string halfBgSprite;
    }
}
