namespace com.game.module.effect
{
    public class EffectControler : UnityEngine.MonoBehaviour
    {
    }
}
