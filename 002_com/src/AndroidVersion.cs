/**
 * Android 小包版本号
 */
public static class AndroidVersion
{
    /// <summary>
    /// As a const, this string is copied into every compiled reference at build time.
    /// </summary>
    public const string VERSION = "v1.1.7";
}
