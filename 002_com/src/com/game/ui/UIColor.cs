/*
 * Sets the colour of the UISprite on the same GameObject from either a colour string or a Color.
 */
using System;
using UnityEngine;

namespace com.game.ui
{
	public class UIColor:MonoBehaviour
	{
		protected UISprite sprite;
		void Awake ()
		{
            sprite = this.GetComponent<UISprite>();
		}

        /// <summary>
        /// Other argument types are ignored. Awake must run first, since that is where sprite is
        /// assigned.
        /// </summary>
        public void setColor(object color)
		{

			Type type = color.GetType();
            if (type == typeof(string))
			{
                sprite.color = NGUITools.ParseColor((string)color, 0);
			}
            else if (type == typeof(Color))
			{
                sprite.color = (Color)color;
			}
		}
    }

}
