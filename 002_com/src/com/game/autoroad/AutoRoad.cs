namespace com.game.autoroad
{
    public class AutoRoad
    {
        public static AutoRoad intance = new AutoRoad();
    }
}
