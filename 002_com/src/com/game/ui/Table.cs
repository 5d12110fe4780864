/*
 * Extends NGUI's UITable with a comparer that orders children by their names read as integers.
 */
using System;
using UnityEngine;

namespace com.game.ui
{
	public class Table: UITable
    {
        public static int SortByName(Transform a, Transform b)
        {
            // Names sort numerically, not as text, so "9" comes before "10"; a non-numeric name
            // makes Convert throw.
            int numA = Convert.ToInt32(a.name);
            int numB = Convert.ToInt32(b.name);
            return numA.CompareTo(numB);
        }
    }
}
