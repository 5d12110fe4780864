/*
 * Holds a time split into days, hours, minutes and seconds, without arithmetic.
 */
using UnityEngine;

namespace com.game.utils
{
    public class TimeProp
    {
        public int Days;
        public int Hours;
        public int Minutes;
        public int Seconds;
    }

}
