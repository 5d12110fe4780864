/*
 * Keeps an effect's asset loaded while its component lives: setting url retains the asset and
 * records it in a shared list. IntervalUpdate, called periodically, releases assets whose
 * components were destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;

namespace com.game.module.effect
{
	public class CommonEffectControler : MonoBehaviour
	{
		private static List<TempVo> controlers = new List<TempVo>();
		private string _url;

		void Awake()
		{
		}

		void OnDestroy(){
		}

		public string url{
			get { return _url; }
			set{
				_url = value;
				AssetManager.Instance.retainUrl(_url);
				controlers.Add(new TempVo(){controler=this,url=_url});
			}
		}

		public static void IntervalUpdate(){
			// Walks backwards so removals skip no entries; Unity's overloaded equality makes
			// destroyed components equal null.
			for(int i=controlers.Count-1;i>=0;i--){
				if(controlers[i].controler == null){
					AssetManager.Instance.releaseUrl(controlers[i].url);
					controlers.Remove(controlers[i]);
				}
			}
		}

		public static void DoGameObject(GameObject temp,string url){
			CommonEffectControler controler = NGUITools.AddMissingComponent<CommonEffectControler>(temp);
			controler.url = url;
		}
	}

	public class TempVo{
		public CommonEffectControler controler;
		public string url;
	}
}
