/*
 * Defines three string constants holding the digit codes "0", "1" and "2" for CRIT, DODGE and
 * PARRAY.
 */
using UnityEngine;
using com.game.utils;
namespace com.game.module.hud.stub
{
	public class WordPreds
	{
		public const string CRIT = "0";
		public const string DODGE = "1";
		public const string PARRAY = "2";
	}
}
