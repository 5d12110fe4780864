// Stand-in for PoolManager's SpawnPoolsDict, the global dictionary of spawn pools (nothing is pooled yet), and for the grey material of NGUI's UIAtlas.
using UnityEngine;

public class SpawnPoolsDict
{
}

public partial class UIAtlas
{
    Material mGray;

    public Material grayMaterial { get { return mGray ?? (mGray = new Material(Shader.Find("Unlit/Transparent Colored Gray"))); } }
}
