namespace com.game.module.hud
{
    public class HudView
    {
        public static HudView Instance = new HudView();
    }
}
