/*
 * Keeps an atlas directory, a count and an increment, all set once by the constructor; increment
 * defaults to 0.
 */
using UnityEngine;
namespace com.game.ui
{
    public class AtlasMgr
    {
        protected string dir = null;
        protected int count = 0;
        protected int increment = 0;

        public AtlasMgr(string dir,int count,int increment = 0)
        {
            this.dir = dir;
            this.count = count;
            this.increment = increment;
        }
    }
}
