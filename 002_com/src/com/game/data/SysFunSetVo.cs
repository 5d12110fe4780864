/*
 * Serializable pairing of a map type with its funs string; unlike most rows it has no unikey.
 */
using com.game.utils;
using System;

namespace com.game.data
{
    [Serializable]
    public class SysFunSetVo
    {
        public int mapType;
        public string funs;
    }
}
