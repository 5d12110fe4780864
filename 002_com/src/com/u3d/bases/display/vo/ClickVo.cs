/*
 * Holds a pending click target for a map and decides when the hero is close enough to act on it.
 * SaveClicker arms it, IsHit tests the range, and either Call hands a display to the map's
 * hitCallback and disarms it.
 */
using UnityEngine;
using com.u3d.bases.map;

namespace com.u3d.bases.display.vo
{
    public class ClickVo
    {
        readonly BaseMap _map;
        bool _isClick;
        BaseDisplay _display;

        public ClickVo(BaseMap map)
        {
            _map = map;
        }

        public void Call()
        {
            _isClick = false;
            _map.hitCallback(_display);
        }

        public void Call(BaseDisplay bd)
        {
            _isClick = false;
            _map.hitCallback(bd);
        }

        /// <summary>
        /// A null clicker only disarms and keeps the previous _display, which Call() would still
        /// pass on.
        /// </summary>
        public void SaveClicker(BaseDisplay clicker)
        {
            if (clicker == null)
            {
                _isClick = false;
                return;
            }
            _display = clicker;
            _isClick = true;
        }

        public bool IsHit()
        {
            if (!_isClick || _display == null) return false;
            GameObject mesh = _map.me.GoMount == null ? _map.me.GoCloth : _map.me.GoMount;
            GameObject meshTmp = _display.GoCloth;
            if (mesh == null || meshTmp == null) return false;
            float distance = (mesh.transform.position - meshTmp.transform.position).sqrMagnitude;
            // This is a squared distance, so the range is about 1.24 units between the hero's
            // mount (or cloth when unmounted) and the target's cloth.
            return distance <= 1.5488f;
        }
    }
}
