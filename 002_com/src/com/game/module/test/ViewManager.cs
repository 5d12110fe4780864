/*
 * Keeps the open views in the order they opened. Each view goes under a container named after its
 * layerType, beneath ViewTree.city for the city's views, ViewTree.battle for the battle's and
 * ViewTree.go for the others; resetAllDepth then gives the panels of each layer depths above those
 * of the lower layers, later views above earlier ones. CloseAllView leaves the city's views and
 * their pages. While a full-screen view or a battle's view is open
 * the city's views are hidden. Main calls Update every frame for the open views.
 */
using com.bases.utils;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.test
{
    public class ViewManager
    {
        private const int LAYER_DEPTH = 1000;
        private static bool cityHidden;

        public static List<IView> openViewList = new List<IView>();
        private static readonly List<IView> updating = new List<IView>();

        public static void Register(IView view)
        {
            if (!openViewList.Contains(view))
            {
                openViewList.Add(view);
                UpdateCityViews();
            }
        }

        public static void UnRegister(IView view)
        {
            if (openViewList.Remove(view))
            {
                UpdateCityViews();
            }
        }

        /// <summary>
        /// Closes the open views except exceptView; the city's and the battle's own views stay
        /// unless closeCityView is set.
        /// </summary>
        public static void CloseAllView(bool closeCityView = false, IView exceptView = null)
        {
            foreach (IView view in openViewList.ToArray())
            {
                if (view != exceptView && (closeCityView || view.viewType == ViewType.NormalView && !InCity(view)))
                {
                    view.CloseView();
                }
            }
        }

        /// <summary>A page of a city view (the main screen's parts) lies under the city's container.</summary>
        private static bool InCity(IView view)
        {
            for (Transform t = view.gameObject == null ? null : view.gameObject.transform; t != null; t = t.parent)
            {
                if (t.gameObject == ViewTree.city)
                {
                    return true;
                }
            }
            return false;
        }

        public static void resetAllDepth()
        {
            int[] next = new int[(int)ViewLayer.NoneLayer + 1];
            foreach (IView view in openViewList)
            {
                if (view.gameObject == null)
                {
                    continue;
                }
                int layer = (int)view.layerType;
                UIPanel[] panels = view.gameObject.GetComponentsInChildren<UIPanel>(true);
                System.Array.Sort(panels, (a, b) => a.depth.CompareTo(b.depth));
                foreach (UIPanel panel in panels)
                {
                    panel.depth = layer * LAYER_DEPTH + next[layer]++;
                }
            }
        }

        public static void Update()
        {
            updating.Clear();
            updating.AddRange(openViewList);
            foreach (IView view in updating)
            {
                if (view.gameObject != null)
                {
                    view.Update();
                }
            }
        }

        internal static GameObject GetParent(IView view)
        {
            GameObject root = view.viewType == ViewType.CityView ? ViewTree.city
                : view.viewType == ViewType.BattleView ? ViewTree.battle : ViewTree.go;
            if (root == null)
            {
                root = ViewTree.go;
            }
            if (view.layerType == ViewLayer.NoneLayer)
            {
                return root;
            }
            string name = view.layerType.ToString();
            Transform layer = root.transform.Find(name);
            if (layer == null)
            {
                GameObject go = new GameObject(name);
                StringUtils.addChild(root, go);
                return go;
            }
            return layer.gameObject;
        }

        private static void UpdateCityViews()
        {
            bool full = openViewList.Exists(v => v.IsFullUI || v.viewType == ViewType.BattleView);
            if (full == cityHidden)
            {
                return;
            }
            cityHidden = full;
            foreach (IView view in openViewList)
            {
                if (view.viewType == ViewType.CityView && view.gameObject != null)
                {
                    view.gameObject.SetActive(!full);
                }
            }
        }
    }
}
