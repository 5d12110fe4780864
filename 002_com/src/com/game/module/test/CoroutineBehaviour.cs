using UnityEngine;

namespace com.game.module.test
{
    //MonoBehaviour的一个辅助类
    public class CoroutineBehaviour : MonoBehaviour
    {
    }

}
