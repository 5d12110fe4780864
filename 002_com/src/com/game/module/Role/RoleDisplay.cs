namespace Com.Game.Module.Role
{
    public class RoleDisplay
    {
    }
}
