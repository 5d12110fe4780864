/*
 * Serializable function entry whose id is a string rather than a number, paired with a name.
 */
using UnityEngine;
using System;


namespace com.game.data
{
    [Serializable]
    public class SysFunVo
    {
        public string id;
        public string name;
    }
}
