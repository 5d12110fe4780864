// Stand-in for vp_utility's TweenVar: a number that runs from one value to another over a duration as it is stepped.
namespace vp_utility
{
    public class TweenVar
    {
        float from;
        float to;
        float duration;
        float elapsed;

        public TweenVar(float from, float to, float duration)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
        }

        public float Update(float deltaTime)
        {
            elapsed += deltaTime;
            if (duration <= 0f || elapsed >= duration) return to;
            return from + (to - from) * (elapsed / duration);
        }
    }
}
