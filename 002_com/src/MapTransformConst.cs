/// <summary>
/// Integer codes 1 to 4 naming the kind of place a map position belongs to: instance, main city,
/// field boss or maze.
/// </summary>
public class MapTransformConst
{
    /// <summary>
    /// 副本
    /// </summary>
    public const int POS_TYPE_COPY = 1;
    /// <summary>
    /// 主城
    /// </summary>
    public const int POS_TYPE_CITY = 2;
    /// <summary>
    /// 野外BOSS
    /// </summary>
    public const int POS_TYPE_WILDBOSS = 3;
    /// <summary>
    /// 迷宫
    /// </summary>
    public const int POS_STAR_MAZE = 4;
}
