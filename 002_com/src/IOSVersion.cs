/**
 * IOS 小包版本号
 */
public static class IOSVersion
{
    /// <summary>
    /// As a const, this string is copied into every compiled reference at build time.
    /// </summary>
    public const string IOS_BUNDLE_VERSION = "v1.1.5";
}
