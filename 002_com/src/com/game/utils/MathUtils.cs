/*
 * Random draws for the fight code. Rates are counted in ten-thousandths, so Random() draws from
 * that range.
 */
namespace com.game.utils
{
    public class MathUtils
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>0 to 9999.</summary>
        public static int Random()
        {
            return random.Next(10000);
        }

        /// <summary>0 to max - 1.</summary>
        public static int Random(int max)
        {
            return random.Next(max);
        }

        /// <summary>min to max - 1.</summary>
        public static int Random(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>An index drawn with the chance its weight gives it among all weights.</summary>
        public static int RandomByWeights(int[] weights)
        {
            int total = 0;
            foreach (int weight in weights)
            {
                total += weight;
            }
            int draw = random.Next(total);
            for (int i = 0; i < weights.Length; i++)
            {
                draw -= weights[i];
                if (draw < 0)
                {
                    return i;
                }
            }
            return weights.Length - 1;
        }
    }
}
