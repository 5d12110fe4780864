namespace com.game.Public.Hud
{
    public class HeadInfoItem : UnityEngine.MonoBehaviour
    {
    }
}
