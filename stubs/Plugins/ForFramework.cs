// Stand-in for PoolManager's SpawnPoolsDict, the global dictionary of spawn pools (nothing is pooled yet).
public class SpawnPoolsDict
{
}
