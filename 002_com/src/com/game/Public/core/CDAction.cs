/*
 * A cooldown timer. Start arms it and resets its progress. Loop must be called once per frame to
 * add the frame's delta time. When progress reaches CDTime, Loop clears IsCD and calls CDHandler
 * once, passing the timer itself.
 */
namespace com.game.Public.core
{
    public class CDAction
    {
        public bool IsCD { get; set; }
        
        public CDAction()
        {

        }

        public CDAction(float time)
        {
            CDTime = time;
        }
        public float CDTime;
        public float progressTime;
        

        public void Loop()
        {
            if (IsCD)
            {
                progressTime += UnityEngine.Time.deltaTime;
                if (progressTime >= CDTime)
                {
                    IsCD = false;
                    if (CDHandler != null)
                    {
                        CDHandler(this);
                    }
                }
            }
        }

        public object parm;
        public CDHandler CDHandler;

        public void Start()
        {
            IsCD = true;
            progressTime = 0;
        }

        /// <summary>
        /// 返回当前进度, 从1到0
        /// </summary>
        public float CDRate
        {
            get
            {
                // Example: 0.5 s into a 2 s cooldown gives a rate of 0.25, so CDRate returns 0.75.
                // Once past the end, the rate is capped at 1, so the result never goes below 0.
                float rate = progressTime / CDTime;
                return 1 - (rate > 1 ? 1 : rate);
            }
        }
    }
}
