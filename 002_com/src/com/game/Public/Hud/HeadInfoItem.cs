/*
 * One floating head text: it shows its value in its colour and size at the start point, rises
 * (dir 1 up, else sideways by dir) for its time and then goes back to HeadInfoItemPool.
 */
using UnityEngine;

namespace com.game.Public.Hud
{
    public class HeadInfoItem : MonoBehaviour
    {
        private const float RISE = 1f;

        private UILabel _label;
        private Vector3 _start;
        private Vector3 _move;
        private float _startTime;
        private float _totalTime;
        private bool _showing;

        public void Init()
        {
            _label = NGUITools.AddChild<UILabel>(gameObject, "label");
        }

        public void SetValue(string value, Color color, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime, int labelSize)
        {
            _label.text = value;
            _label.color = color;
            _label.fontSize = labelSize;
            _start = startPosition;
            _move = dir == 1 ? Vector3.up * RISE : Vector3.right * (RISE * dir);
            _startTime = Time.time;
            _totalTime = totalShowTime;
            _showing = true;
            transform.position = _start;
        }

        private void Update()
        {
            if (!_showing)
                return;
            float t = (Time.time - _startTime) / _totalTime;
            if (t >= 1f)
            {
                _showing = false;
                HeadInfoItemPool.Instance.Despawn(transform);
                return;
            }
            transform.position = _start + _move * t;
        }
    }
}
