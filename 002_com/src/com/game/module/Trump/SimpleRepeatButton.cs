/*
 * Starts a timer when the attached Button is pressed. It fires onRepeatPress once after the press
 * has lasted holdTime seconds, and fires onRelease on every release. Start adds a Button if none
 * is present and routes its onPress here. Update accumulates the hold time, and SetData supplies
 * the object handed to both callbacks.
 */
using UnityEngine;
namespace Com.Game.Module.Trump
{
    public class SimpleRepeatButton : MonoBehaviour
    {
        public delegate void ReleaseDelegate(GameObject go, object data = null);

        public delegate void RepeatPressDelegate(GameObject go, object data = null);

        /// <summary>
        /// Seconds of unbroken press before onRepeatPress fires, measured by summing Time.deltaTime
        /// each frame.
        /// </summary>
        public float holdTime = 0.5f;

        public RepeatPressDelegate onRepeatPress;

        public ReleaseDelegate onRelease;

        private bool isPress;

        private Button button;

        private float time;

        private object data;

        private void Awake()
        {
        }

        private void Start()
        {
            button = NGUITools.AddMissingComponent<Button>(base.gameObject);
            button.onPress = OnButtonPress;
        }

        private void OnDestroy()
        {
            if (button != null)
            {
                button.onPress = null;
            }
            data = null;
            onRelease = null;
            onRepeatPress = null;
            button = null;
        }

        private void Update()
        {
            if (isPress)
            {
                time += Time.deltaTime;
                // With holdTime 0.5 at 60 frames per second, the callback fires on about the 30th
                // frame; clearing isPress afterwards means it fires only once per press until the
                // button is pressed again.
                if (time >= holdTime)
                {
                    if (onRepeatPress != null)
                    {
                        onRepeatPress(base.gameObject, data);
                    }
                    isPress = false;
                    time = 0f;
                }
            }
        }

        /// <summary>
        /// Both press and release reset the timer, and a release also clears isPress, so letting go
        /// before holdTime cancels the hold callback; onRelease still fires on a release that comes
        /// after the hold callback has run.
        /// </summary>
        private void OnButtonPress(GameObject go, bool state)
        {
            isPress = state;
            time = 0f;
            if (!state)
            {
                if (onRelease != null)
                {
                    onRelease(base.gameObject, data);
                }
            }
        }

        public void SetData(object obj)
        {
            data = obj;
        }
    }
}
