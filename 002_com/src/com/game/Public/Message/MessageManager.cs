/*
 * Floats short messages over the screen: each text goes on a label in the top UI layer, pushes
 * the earlier ones up and disappears after a few seconds (sooner for FAST). Errors show in red.
 */
using System.Collections;
using com.bases.utils;
using com.game.module;
using com.game.module.test;
using UnityEngine;

namespace com.game.Public.Message
{
    /// <summary>
    /// All state is static: one container under ViewTree.go, made on the first message, holds every
    /// label as a child, with the newest last.
    /// </summary>
    public class MessageManager
    {
        public enum ShowType
        {
            NORMAL,
            FAST
        }

        private const int MAX_COUNT = 5;
        private const float LINE_HEIGHT = 40f;
        private static GameObject container;

        public static void Show(string text, ShowType type = ShowType.NORMAL)
        {
            // FAST shows for 1 second, NORMAL for 2.
            AddLabel(text, Color.white, type == ShowType.FAST ? 1f : 2f);
        }

        public static void ShowError(string text)
        {
            AddLabel(text, Color.red, 2f);
        }

        private static void AddLabel(string text, Color color, float seconds)
        {
            if (container == null)
            {
                container = new GameObject("Message");
                StringUtils.addChild(ViewTree.go, container);
                NGUITools.SetLayer(container, LayerMask.NameToLayer("TopUI"));
            }
            Transform parent = container.transform;
            int count = parent.childCount;
            // Walks from the newest child back, where count - i is 1 for the newest. With five
            // labels up, i 4 to 1 rise by LINE_HEIGHT, while i 0 gets count - i = 5 and is
            // removed, so four old labels stay beside the new one.
            for (int i = count - 1; i >= 0; i--)
            {
                Transform old = parent.GetChild(i);
                if (count - i >= MAX_COUNT)
                {
                    Object.Destroy(old.gameObject);
                    // Detaching at once keeps childCount right until the deferred Destroy, and
                    // walking backwards keeps the lower, unvisited indices valid.
                    old.parent = null;
                }
                else
                {
                    old.localPosition += new Vector3(0f, LINE_HEIGHT, 0f);
                }
            }
            GameObject go = new GameObject("message");
            StringUtils.addChild(container, go);
            UILabel label = go.AddComponent<UILabel>();
            label.text = text;
            label.color = color;
            CoroutineManager.StartCoroutine(RemoveLater(go, seconds), true);
        }

        private static IEnumerator RemoveLater(GameObject go, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            // A label already pushed out by newer messages has been destroyed and compares as null
            // here.
            if (go != null)
            {
                go.transform.parent = null;
                Object.Destroy(go);
            }
        }
    }
}
