/*
 * On Awake, a MonoBehaviour exposes its own GameObject and its "city" and "battle" children
 * through static fields.
 */
using UnityEngine;

//类：功能界面下拉目录树状列表

namespace com.game.module
{
	[AddComponentMenu("NGUI/UI/ViewTree")]
	public class ViewTree : MonoBehaviour{
		public static GameObject go;
		public static GameObject city;
		public static GameObject battle;
		
		void Awake(){
			go = gameObject;
			city = transform.Find("city").gameObject;
			battle = transform.Find("battle").gameObject;
		}
	}		
}
