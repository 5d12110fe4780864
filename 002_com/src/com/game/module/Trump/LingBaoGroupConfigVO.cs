/*
 * Holds one formation slot's unlock level and description; the constructor leaves isOpen false.
 */
using com.game;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;
namespace Com.Game.Module.Trump
{
	public class LingBaoGroupConfigVO
	{
		public int openLv;
		public string desc;
		public bool isOpen;

		public LingBaoGroupConfigVO(int lv, string desc)
		{
			this.openLv = lv;
			this.desc = desc;
		}
	}
}
