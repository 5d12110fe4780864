/*
 * Runs startup setup spread over frames: effect manager setup, HOTween initialisation, then an FPS
 * component added to this object, with a one-frame wait before each step.
 */
using com.game.Public.Hud;
using Holoville.HOTween;

namespace com.game.Public.InitManager
{
    using UnityEngine;
    using System.Collections;
    using com.game.module;
    using com.game.utils;
    using com.game.manager;

    public class InitManager : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(Init());
        }

        void Update()
        {

        }

        IEnumerator Init()
        {
            // yield return 0 in a coroutine waits until the next frame.
            yield return 0;

            ModelEffectManager.Init();
            yield return 0;

            HOTween.Init(true, true, true);
            yield return 0;


            gameObject.AddComponent<FPS>();
        }
    }


}
