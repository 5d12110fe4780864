/*
 * Defines string constants for five color names plus an "Others" catch-all, all compile-time
 * values.
 */
using UnityEngine;
using com.game.utils;

namespace com.game.module.hud.stub
{
	public class ColorPreds
	{
		public const string BLUE = "Blue";
		public const string GREEN = "Green";
		public const string ORANGE = "Orange";
		public const string YELLOW = "Yellow";
		public const string RED = "Red";
		public const string OTHERS = "Others";
	}
}
