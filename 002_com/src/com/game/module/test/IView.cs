/*
 * What ViewManager and the views holding other views (tab pages, battle panels) need of a view.
 */
using UnityEngine;

namespace com.game.module.test
{
    public interface IView
    {
        GameObject gameObject { get; }
        ViewLayer layerType { get; }
        ViewType viewType { get; }
        bool IsFullUI { get; }
        void OpenView();
        void CloseView();
        void Clear();
        void Update();
    }
}
