/*
 * One milestone reward cell under the score bar: it shows its score threshold and goods icon,
 * greys the icon while the milestone is unreached, and plays a loaded effect while it is
 * claimable. Clicks are forwarded to OnRewardGetHander only in the claimable state.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.module.effect;
using com.game.manager;
using com.game.utils;

namespace com.game.module.PVPLd {
	public class PVPLuanDouRewardItem:MonoBehaviour {
		private ItemContainer item;
		private UILabel lab_count;
		StatusReward _status;
		public SysLuandouGoalRewardVo vo;
		public System.Action<int> OnRewardGetHander;
		private void Awake() {
			item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "goods")).initContainer();
			// Shrinks the goods container to 64% in x and y.
			item.transform.localScale = new Vector3(0.64f, 0.64f, 1);
			item.onClick = OnRewardClick;
			lab_count = NGUITools.FindInChild<UILabel>(gameObject, "lab_count");
		}

		public void SetInfo(SysLuandouGoalRewardVo vo) {
			this.vo = vo;
			lab_count.text=vo.id.ToString();
			// Only the first two numbers of the reward string are used, as goods id and count.
			int[] reward=StringUtils.GetStringToInt(vo.reward);
			item.setGoods((uint)reward[0],0,true);
			item.setItemCount((uint)reward[1],true,false);
			item.updateGoodsSprite();
		}

		/// <summary>
		/// Setting the status also updates the visuals: a grey icon and effect background for
		/// canNotGet, and the effect child active only for Get.
		/// </summary>
		public StatusReward status {
			get {
				return _status;
			}
			set {
				_status = value;
				if (item != null) {
					if (item.spriteIcon != null) {
						NGUITools.SetSpriteGray(item.spriteIcon, _status == StatusReward.canNotGet);
					}
					if (item.spriteEffectBackground != null) {
						NGUITools.SetSpriteGray(item.spriteEffectBackground, _status == StatusReward.canNotGet);
					}
				}
				creatRewardEffect(NGUITools.FindChild(gameObject, "effect"), _status== StatusReward.Get);
			}
		}

		/// <summary>
		/// Turns the effect holder on or off. When the effect is shown, the effect asset is loaded
		/// asynchronously and placed under the holder.
		/// </summary>
		void creatRewardEffect(GameObject parentObj, bool isShowEffect) {
			parentObj.SetActive(isShowEffect);
			if (isShowEffect) {
				uint uiEffect = 30054;
				string url = UrlUtils.GetUIEffectUrl(uiEffect.ToString());
				AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject obj1) => {
					// Destroys any earlier clone, so repeated status sets leave only one effect
					// under the holder.
					GameObject oldEffectObj = NGUITools.FindChild(parentObj, "effect");
					if (oldEffectObj != null) {
						oldEffectObj.SetActive(false);
						GameObject.Destroy(oldEffectObj);
					}
					if (obj1 != null) {
						GameObject effectCloned = GameObject.Instantiate(obj1) as GameObject;
						CommonEffectControler.DoGameObject (effectCloned, url);
						effectCloned.SetActive(false);
						effectCloned.name = "effect";
						// Setting transform.parent keeps the world scale, so the clone's own local
						// scale is saved and restored after reparenting.
						Vector3 localScale = effectCloned.transform.localScale;
						effectCloned.transform.parent = parentObj.transform;
						effectCloned.transform.localPosition = Vector3.zero;
						effectCloned.transform.localScale = localScale;
						effectCloned.transform.localEulerAngles = Vector3.zero;
						effectCloned.SetActive(true);
					}
				});
			}
		}
		void OnRewardClick(GameObject go) {
			if (status == StatusReward.Get) {
				OnRewardGetHander(vo.id);
			}
		}
	}
}
