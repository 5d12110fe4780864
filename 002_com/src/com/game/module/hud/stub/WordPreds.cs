/*
 * Defines three string constants holding the digit codes "0", "1" and "2" for CRIT, DODGE and
 * PARRY.
 */
using UnityEngine;
using com.game.utils;
namespace com.game.module.hud.stub
{
	public class WordPreds
	{
		public const string CRIT = "0";
		public const string DODGE = "1";
		public const string PARRY = "2";
	}
}
