/*
 * Single entry point for floating head texts: takes an object from the pool, makes sure it has a
 * HeadInfoItem, and passes on the text, colour, position, direction, type, display time (1.4 s by
 * default) and font size.
 */
using UnityEngine;
using com.game.utils;
using com.game.module.effect;
using com.game.manager;
using com.game.Public.Hud;

namespace com.game.Public.Hud
{
	//入口类
	public class HeadInfoItemManager
	{
		public static HeadInfoItemManager Instance = new HeadInfoItemManager();
		public void ShowHeadInfo(string value, Color color, Vector3 startPosition, int dir,
			HeadInfoItemType type, float totalShowTime = 1.4f, int labelSize = 32)
		{
			GameObject itemObject = HeadInfoItemPool.Instance.SpawnHeadInfoItem().gameObject;
			HeadInfoItem headInfoItem = itemObject.GetComponent<HeadInfoItem>();
			// Pooled objects without the component get it added and initialised once; reused ones
			// keep their existing one.
			if(headInfoItem == null)
			{
				headInfoItem = itemObject.AddComponent<HeadInfoItem>();
			    headInfoItem.Init();
			}
			
			headInfoItem.SetValue(value, color, startPosition, dir, type, totalShowTime, labelSize);
		}



	}
}
