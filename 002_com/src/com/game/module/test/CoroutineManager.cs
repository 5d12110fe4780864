/*
 * Runs coroutines for code that is no MonoBehaviour, on a GameObject of its own: the global one
 * outlives scene changes, the other goes with the scene.
 */
using System.Collections;
using UnityEngine;

namespace com.game.module.test
{
    public class CoroutineManager
    {
        private static CoroutineBehaviour globalBehaviour;
        private static CoroutineBehaviour sceneBehaviour;

        public static Coroutine StartCoroutine(IEnumerator routine, bool isGlobal = false)
        {
            if (isGlobal)
            {
                if (globalBehaviour == null)
                {
                    globalBehaviour = new GameObject("GlobalCoroutine").AddComponent<CoroutineBehaviour>();
                    Object.DontDestroyOnLoad(globalBehaviour.gameObject);
                }
                return globalBehaviour.StartCoroutine(routine);
            }
            if (sceneBehaviour == null)
            {
                sceneBehaviour = new GameObject("SceneCoroutine").AddComponent<CoroutineBehaviour>();
            }
            return sceneBehaviour.StartCoroutine(routine);
        }
    }
}
