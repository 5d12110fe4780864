/*
 * Serializable pairing of a string id with a GameObject, so inspectors can edit it.
 */
using System;
using UnityEngine;

namespace com.game.ui
{
    [Serializable]
    public class Map
    {
        public string id;
        public GameObject gameObject;

    }

}
