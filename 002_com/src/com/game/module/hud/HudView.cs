/*
 * The texts and bars hung above things of the map: each item is a UI object under the HUD root
 * that follows its target. A "health" item holds the "health" slider (with its "foreground"), a
 * "msg" item the "msg" speech label, any other text a "label" showing it.
 */
using UnityEngine;

namespace com.game.module.hud
{
    public class HudView
    {
        public enum Type
        {
            Npc,
            Pet,
            Monster,
            MapPoint
        }

        public static HudView Instance = new HudView();

        private GameObject _root;

        private GameObject Root
        {
            get
            {
                if (_root == null)
                {
                    _root = new GameObject("HudView");
                    if (ViewTree.go != null)
                        _root.transform.parent = ViewTree.go.transform;
                }
                return _root;
            }
        }

        public GameObject AddItem(string text, Transform target, Type type, int fontSize)
        {
            GameObject item = NGUITools.AddChild(Root);
            item.name = type + "_" + text;
            if (text == "health")
            {
                UISlider slider = NGUITools.AddChild<UISlider>(item, "health");
                NGUITools.AddChild<UISprite>(slider.gameObject, "foreground");
            }
            else
            {
                UILabel label = NGUITools.AddChild<UILabel>(item, text == "msg" ? "msg" : "label");
                label.fontSize = fontSize;
                if (text != "msg")
                    label.text = text;
            }
            item.AddComponent<UIFollowTarget>().target = target;
            return item;
        }

        public GameObject AddHeadInfo(Transform target)
        {
            GameObject item = NGUITools.AddChild(Root);
            item.name = "headInfo";
            item.AddComponent<UIFollowTarget>().target = target;
            return item;
        }

        /// <summary>
        /// Title slots "0" to "2" (each an "image" and a "name") and the "loveName" label.
        /// </summary>
        public GameObject AddTitleUI(GameObject parent)
        {
            GameObject title = NGUITools.AddChild(parent);
            title.name = "title";
            for (int i = 0; i < 3; i++)
            {
                GameObject slot = NGUITools.AddChild(title);
                slot.name = i.ToString();
                NGUITools.AddChild<UISprite>(slot, "image");
                NGUITools.AddChild<UILabel>(slot, "name");
            }
            NGUITools.AddChild<UILabel>(title, "loveName");
            return title;
        }
    }
}
