/// <summary>
/// Holds fixed string tokens: dollar-wrapped placeholder tags for int, string, role, goods,
/// monster, polish and color values, plus a role-name link tag.
/// </summary>
public class ChatConstant
{
    public const string intTag = "$int$";
    public const string stringTag = "$string$";
    public const string roleTag = "$role$";
    public const string goodsTag = "$goods$";
    public const string monsterTag = "$mon$";
    public const string polishTag = "$polish$";
    public const string colorTag = "$color$";
    public const string LINK_TAG_ROLE = "roleName";
}
