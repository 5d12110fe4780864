/*
 * The guide's pointer over every other view: an arrow at the target control and a bubble with
 * the hint on the side the arrow comes from (OpenDownGuide: the arrow points down, so the bubble
 * sits above the target). The pointer follows its target while open. OpenFlyButtonGuide first
 * flies a newly opened function button from the middle of the screen to its place, the other
 * buttons moving to the places the main screens noted in moveButtons, then points at it.
 * ShowUIEffect marks a control with a glow.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide
{
    public class GuideView : BaseView<GuideView>
    {
        private const float OFFSET = 120f;
        private const float FLY_TIME = 1f;

        /// <summary>Function buttons and the local positions they move to when a new one flies in.</summary>
        public Dictionary<GameObject, Vector3> moveButtons = new Dictionary<GameObject, Vector3>();

        private Transform arrow;
        private Transform bubble;
        private UILabel label;
        private GameObject effect;
        private Transform target;
        private Transform effectTarget;
        private Vector3 effectOffset;
        private Vector3 direction;
        private string text;
        private Transform flying;
        private Vector3 flyFrom;
        private Vector3 flyTo;
        private float flyTime;

        public override string url
        {
            get { return "UI/Guide/GuideView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        protected override void Init()
        {
            arrow = FindChild("arrow").transform;
            bubble = FindChild("bubble").transform;
            label = FindInChild<UILabel>("bubble/label");
            effect = FindChild("effect");
        }

        public void OpenDownGuide(Transform target, string text)
        {
            OpenGuide(target, text, Vector3.up);
        }

        public void OpenUpGuide(Transform target, string text)
        {
            OpenGuide(target, text, -Vector3.up);
        }

        public void OpenLeftGuide(Transform target, string text)
        {
            OpenGuide(target, text, Vector3.right);
        }

        public void OpenRightGuide(Transform target, string text)
        {
            OpenGuide(target, text, Vector3.left);
        }

        /// <summary>With fly, the button flies to its place before the pointer shows.</summary>
        public void OpenFlyButtonGuide(Transform target, string text, bool fly)
        {
            if (fly)
            {
                flying = target;
                flyTo = target.localPosition;
                flyFrom = target.parent.InverseTransformPoint(Vector3.zero);
                flyTime = 0f;
                target.localPosition = flyFrom;
                target.gameObject.SetActive(true);
            }
            OpenGuide(target, text, Vector3.up);
        }

        public void ShowUIEffect(Transform target, Vector3 offset)
        {
            effectTarget = target;
            effectOffset = offset;
            OpenView();
        }

        public void HideUIEffect()
        {
            effectTarget = null;
            if (effect != null)
            {
                effect.SetActive(false);
            }
        }

        private void OpenGuide(Transform target, string text, Vector3 direction)
        {
            this.target = target;
            this.text = text;
            this.direction = direction;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            effect.SetActive(effectTarget != null);
            arrow.gameObject.SetActive(target != null && flying == null);
            bubble.gameObject.SetActive(target != null && flying == null && !string.IsNullOrEmpty(text));
            label.text = text;
            arrow.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(-direction.x, direction.y) * Mathf.Rad2Deg);
            Place();
        }

        protected override void HandleBeforeCloseView()
        {
            target = null;
            effectTarget = null;
            if (flying != null)
            {
                flying.localPosition = flyTo;
                flying = null;
                MoveButtons();
            }
        }

        private void MoveButtons()
        {
            foreach (KeyValuePair<GameObject, Vector3> button in moveButtons)
            {
                button.Key.transform.localPosition = button.Value;
            }
            moveButtons.Clear();
        }

        public override void Update()
        {
            if (flying != null)
            {
                flyTime += Time.deltaTime;
                flying.localPosition = Vector3.Lerp(flyFrom, flyTo, Mathf.Min(1f, flyTime / FLY_TIME));
                if (flyTime >= FLY_TIME)
                {
                    flying = null;
                    MoveButtons();
                    HandleAfterOpenView();
                }
            }
            Place();
        }

        private void Place()
        {
            if (target != null)
            {
                arrow.position = target.position;
                bubble.localPosition = arrow.localPosition + direction * OFFSET;
            }
            if (effectTarget != null)
            {
                effect.transform.position = effectTarget.position + effectOffset;
            }
        }
    }
}
