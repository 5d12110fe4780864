/*
 * Serializable story chapter row: chapterId with chapter name and story name strings.
 */
using UnityEngine;
using System;


namespace com.game.data
{
    [Serializable]
    public class SysStoryChapterVo
    {
        public uint unikey;
        public int chapterId;
        public string chapterName;
        public string storyName;
    }
}
