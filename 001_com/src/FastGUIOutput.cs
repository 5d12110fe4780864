/*
 * Component that only carries a public int-to-int dictionary for other code.
 */
using UnityEngine;
using System.Collections.Generic;

public class FastGUIOutput : MonoBehaviour
{
    public Dictionary<int, int> references = new Dictionary<int, int>();
}
