/*
 * Shows 18 reward slots filled from DiggerModle.listDiggerResult and runs a highlight that steps
 * round them, then slows down and stops on the slot given by DiggerModle.pos. Init clones a hidden
 * template into the slots, and HandleAfterOpenView starts the run and fills the icons. Update
 * advances the highlight whenever the accumulated timer passes the current step interval. Stopping
 * begins either on the OK button or by itself after 3 seconds: checkCurPos counts the steps left
 * into L, and setSpeed lengthens the interval as L falls. Once the highlight lands on pos, the
 * view closes 0.8 s later, and closing sends Request67_4.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.module.test;
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using PCustomDataType;
using com.game.sound;
using Com.Game.Utils;
using System.Linq;
namespace Assets.Scripts.com.game.module.Wabao {
	class DiggerRewardView : BaseView<DiggerRewardView> {
		private UIGrid grid;
		private UIScrollView scrollView;
        private GameObject item;
		private bool isPlaying;
		private Button btn_OK;
		List<ItemContainer> goodsList = new List<ItemContainer> ();
		/// <summary>
		/// Seconds between highlight steps; Update clamps it to the range 0.01 to 0.3.
		/// </summary>
		private float speed = 0.12f;//切换速度
		/// <summary>
		/// Last slowed-down interval that setSpeed computed while L was above 4; it is returned
		/// again on later calls.
		/// </summary>
		private float tempSpeed = 0.2f;
		
		private List<PDiggerTreasure> listReward;
        #region implemented abstract members of BaseView

		public override string url {
			get {
				return "UI/Wabao/DiggerRewardView.assetbundle";
			}
		}

		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy {
			get {
				return true;
			}
		}

		protected override void Init () {
			grid = FindInChild<UIGrid> ("content/grid");
			scrollView = FindInChild<UIScrollView> ("content");
			item = FindChild ("content/grid/item1");
            // Clones are named with the four-digit zero-padded list index, so the 18 clones become
            // "0000" to "0017".
            item.name = "0000";
			var itemContainer = NGUITools.AddMissingComponent<ItemContainer> (item);
			itemContainer.initContainer ();
			item.SetActive (false);
			//生成18个item
			for (int i = 0; i < 18; i++) {
				GameObject t = NGUITools.AddChild(grid.gameObject, item);
			    t.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
                t.name = string.Format("{0:D4}",goodsList.Count);
				itemContainer = NGUITools.AddMissingComponent<ItemContainer> (t);
				itemContainer = t.GetComponent<ItemContainer>();
				goodsList.Add(itemContainer);
				t.SetActive(true);
			}
			grid.Reposition();
			scrollView.ResetPosition ();
			btn_OK = FindInChild<Button>("btn_get");
			btn_OK.onClick = btnOkclick;
			FindInChild<Button>("btn_close").onClick = delegate(GameObject go) {
				CloseView();
			};
		}
		
		protected override void HandleAfterOpenView () {
			isPlaying = true;
			updateItemIcon ();
		}

		public override void RegisterUpdateHandler () {
			Singleton<DiggerModle>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler () {
			Singleton<DiggerModle>.Instance.dataUpdated -= DataUpdated;
		}
		// 更新数据
		public override void DataUpdated (object sender, int code) {
			if (code == 1) {
				updateItemIcon();
			}
		}
		
		
		void updateItemIcon () {
			listReward = Singleton<DiggerModle>.Instance.listDiggerResult;
			for (int i = 0; i < goodsList.Count; i++) {
				var itemContainer = goodsList[i];
				// Slot i reads listReward[i], so the result list needs at least 18 entries or this
				// throws.
				Singleton<ItemManager>.Instance.InitItem (itemContainer, listReward[i].id, ItemType.BaseGoods);
				// Types 2, 3 and 4 show a fixed item id in place of the reward id; every other
				// type shows its own id.
				if(listReward[i].type == 2) {
					itemContainer.GoodsId = 610280;
				}else if(listReward[i].type == 3) {
					itemContainer.GoodsId = 610281;
				}else if(listReward[i].type == 4) {
					itemContainer.GoodsId = 610279; 
				}else {
					itemContainer.GoodsId = listReward[i].id;
				}
				var dataVO = BaseDataMgr.instance.GetDataById<SysItemVo> (itemContainer.GoodsId);
				NGUITools.FindInChild<UILabel> (itemContainer.gameObject, "name").text = dataVO.name;
				itemContainer.setTipsActive(true);
				itemContainer.setGoods (itemContainer.GoodsId);
				itemContainer.updateGoodsSprite ();
				itemContainer.setItemCount(listReward[i].num, true);
			}
		}

		#endregion
		private float timer;
		private float timeSum;
        private int index;
        private bool isStop;
        private bool isStop2;
        private bool isAuto;
        private int L;
        public override void Update () {
		    // timeSum is set on the first playing frame. If 3 seconds pass with no button press,
		    // the stop is started automatically, once, guarded by isAuto.
		    if (isPlaying) {
                if (timeSum == 0) {
                    // 开始记录时间
                    timeSum = Time.time;
                }
                // 控制时间 超时 服务器没有返回消息提示的data key
                if (Time.time - timeSum > 3 && !isAuto) {
                    // 记录超时
                    if (checkCurPos()) {
                        isStop = true;
                    }else {
                        isStop2 = true;
                    }
                    isAuto = true;
                    
                }
			    // A step happens only when the timer exceeds the interval, and the timer resets to
			    // zero on each step.
			    if(timer > speed) {
			        timer = 0f;
			        // index is the slot about to light. Because the highlight still moves after
			        // isPlaying is cleared, the slot left lit is pos.
			        if (isStop) {
			            speed = setSpeed (speed);
			            if (index == Singleton<DiggerModle>.Instance.pos) {
			                isPlaying = false;
			                vp_Timer.CancelAll("CloseView");
			                vp_Timer.In(0.8F, CloseView);
			            }

			        }
			        else if (isStop2) {
			            speed = setSpeed (speed);
			            if (index == Singleton<DiggerModle>.Instance.pos) {
			                isStop = true;
			            }
                    }else {
			            // Free running: each step shortens the interval by 0.025 until it hits the
			            // 0.01 floor.
			            speed -= 0.025f;
			        }
			        if(speed <= 0.01f) {
			            speed = 0.01f;
			        }
			        if(speed >= 0.3f) {
			            speed = 0.3f;
			        }
                    // 切换发光
			        if (index == 0) {
			            NGUITools.SetActive (goodsList [goodsList.Count - 1].highLight, false);
			        } else {
			            NGUITools.SetActive (goodsList [index - 1].highLight, false);
			        }
			        NGUITools.SetActive (goodsList [index].highLight, true);
			        index++;
			        if (index == goodsList.Count) {
			            index = 0;
			        }
			    }
				
				timer += Time.deltaTime;
			}
			
		}

		private void btnOkclick(GameObject go) {
            // Setting isAuto stops the 3-second timeout from starting the stop a second time.
            btn_OK.isEnabled = false;
            isAuto = true;
            //出现显示抖动服务器寻找的位置
            if(checkCurPos()) {
                isStop = true;
            }else {
                isStop2 = true;
            }
            
        }
        /// <summary>
        /// Sets L to the forward steps from index to pos, wrapping at 18, and returns true when
        /// that is more than 10. Shorter distances get 18 added for an extra lap. Examples: index 2
        /// and pos 16 give L 14, true. Index 15 and pos 3 give 18-15+3 = 6, so L becomes 24, false.
        /// When index equals pos, L is left unchanged and the result is false.
        /// </summary>
        private bool checkCurPos() {
            int curIndex = Singleton<DiggerModle>.Instance.pos;
            if(curIndex > index) {
                L = curIndex - index;
                if(L > 10) {
                    return true;
                }else {
                    L += 18;
                    return false;
                }
            }else if(curIndex < index) {
                L = 18 - index + curIndex;
                if (L > 10)
                {
                    return true;
                }
                else
                {
                    L += 18;
                    return false;
                }
            }
            return false;
        }

	    /// <summary>
	    /// Each call first lowers L by one, but never below 1. From 14 up it stays at the fastest
	    /// 0.01. From 5 to 13 it adds 0.01 when the interval is 0.02 or less, adds 0.02 up to 0.15,
	    /// and otherwise caps at 0.15. The last steps return a fixed 0.18 (L 2 to 4) or 0.2 (L 0 or
	    /// 1).
	    /// </summary>
	    private float setSpeed(float curSpeed) {
	        if (L > 1) {
	            L--;
	        }
            if (L >= 14)
            {
	            return 0.01f;
	        } 
	        if (L > 4) {
	            if (curSpeed <= 0.02f) {
	                tempSpeed = curSpeed + 0.01f;
	            } else if (curSpeed <= 0.15f) {
	                tempSpeed = curSpeed + 0.02f;
	            } else {
	                tempSpeed = 0.15f;
	            }
	        } else {
	            switch (L) {
                    case 0:
                    case 1:
	                    return 0.2f;
                    case 2:
                    case 3:
                    case 4:
	                    return 0.18f;
	            }
	        }
	        return tempSpeed;
	    }

	    /// <summary>
	    /// Every close of this view, including the timed close after the draw, sends this request.
	    /// </summary>
	    protected override void HandleBeforeCloseView () {
            Singleton<DiggerModle>.Instance.Request67_4();
		}
	}
}
