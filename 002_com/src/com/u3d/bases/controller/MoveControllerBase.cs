/*
 * Moves a monster up, down and forward. Setting IsFloating true adds upward speed and starts
 * StartFloating, which raises GoCloth's local height each frame, clamped to 0..2.5, until it
 * lands. DeathFloating reuses that loop with a backward push. MonsterDrop tweens the base down to
 * y = 0 and then calls the drop callback. Movement dashes forward and stops at the first cell the
 * map says cannot be walked. Update clears stiffness once StiffEndTime passes.
 */
using System;
using UnityEngine;
using com.u3d.bases.display.controler;
using System.Collections;
using com.u3d.bases.display;
using System.Collections.Generic;
using com.game.vo;

namespace com.u3d.bases.controller{
	public class MoveControllerBase : MonoBehaviour{

		public bool doArround = true;
		
		//重力
		const float aY = 20;
		const float floatSpeed = 10;
		const float floatSpeedAtFloating = 5;
		/// <summary>
		/// Counts apex frames: two frames hold the height before the fast fall starts.
		/// </summary>
		const int floatMaxTime = 2;//飞行中上浮时间
		int _nowFloatMaxTime;
	
		private DropCallBack _dropCallBack;
		
		public ActionControler MeController;

		private bool _isFloating;
		private IEnumerator _floatingEnum;
		private bool _isDeathFloating;//是否死亡专用的会硬到0的浮空，否则是会一直重力下降的浮空

		private float _speedY;
		private float _speedZ;//水平移动速度
		
		// Use this for initialization
		private void Start () {
			MeController = GetComponent<ActionControler>();
		}
		
		// Update is called once per frame
		protected virtual void Update () {
			// Both branches reset the animation speed to 1.
			if (MeController.bStiff && Time.time>MeController.StiffEndTime) 
			{
				MeController.bStiff = false;
				if (MeController.Me.Type == 400){//坐骑动画速度更新
					MeController.ACTControler.speed = 1f;
				}else{
					MeController.ACTControler.speed = 1f;
				}
			}
		}

		public virtual void MoveAtTheStatuBegin(int statuType){
			
		}
		
		//怪物掉落
		public void MonsterDrop(DropCallBack dropCallBack,bool isBoss){
			// The tween takes 1 second, and iTween sends the OnMoveEnd message when it ends; that
			// message calls _dropCallBack.
			_dropCallBack = dropCallBack;
			Vector3 to = MeController.Me.GoBase.transform.position;
			to.y = 0;
			Hashtable ht = new Hashtable();
			ht.Add("time", 1f);
			ht.Add("position", to);
			ht.Add("oncomplete", "OnMoveEnd");
			
			iTween.MoveTo(MeController.Me.GoBase.transform.gameObject, ht);
			
			
			if(isBoss){
				MeController.ACTControler.SetImmediately(ActionControler.Action_born);
			}else{
				StartCoroutine(BornAction());
			}
		}
		
		/// <summary>
		/// Plays hitfly at 0.2 seconds and hitdown at 0.5 seconds.
		/// </summary>
		private IEnumerator BornAction(){
			yield return new WaitForSeconds(0.2f);
			MeController.ACTControler.SetImmediately(ActionControler.Action_hitfly);
			yield return new WaitForSeconds(0.3f);
			MeController.ACTControler.SetImmediately(ActionControler.Action_hitdown);
		}

		public bool IsFloating{
			get{
				return _isFloating;
			}
			set{
				// Assigning false does nothing. A launch from rest gives _speedY 10, or about 13.3
				// for a boss. If the monster is already floating, _speedY is reset to 5 instead.
				if(value){//之前未处于浮空状态后此才开始在开始进行浮空
					if(UnityEngine.Random.Range(0.0f,1.0f)>0.5f){
						MeController.ACTControler.SetImmediately(ActionControler.Action_float);
					}else{
						MeController.ACTControler.SetImmediately(ActionControler.Action_float2);
					}
					
					MonsterVo vo = MeController.Me.GetVo() as MonsterVo;
					if(vo!=null && vo.MonsterVO.quality==BaseConsts.NPC_QUALITY_BOSS){
						_speedY += floatSpeed/3;
					}
					
					
					_speedY += floatSpeed;
					_nowFloatMaxTime = 0;
					if(!_isFloating){
						_isFloating = true;
						_floatingEnum = StartFloating();
						StartCoroutine(_floatingEnum);
					}else{
						_speedY = floatSpeedAtFloating;
					}
				}
			}
		}


		
		/// <summary>
		/// 死亡浮空
		/// </summary>
		/// <param name="floatEndCallback">Float end callback.</param>
		public IEnumerator DeathFloating(FloatEndCallback floatEndCallback){
			
			// Gives an upward speed of 2 and a backward speed of 12 units per second.
			_speedY = floatSpeedAtFloating/2.5f;
			_speedZ = floatSpeedAtFloating*2.4f;
			_nowFloatMaxTime = 0;
			
			//如果还在浮空的话，则将正常浮空停掉。不然会出现二次浮空
			if(_isFloating && _floatingEnum!=null){
				// StopAllCoroutines also ends any running dash or BornAction on this component.
				StopAllCoroutines();
				_floatingEnum = null;
				_isFloating = false;
			}
			
			_isFloating = true;
			_isDeathFloating = true;
			yield return StartCoroutine(StartFloating( floatEndCallback));
		}
		public IEnumerator StartFloating(FloatEndCallback floatEndCallback = null){
			Vector3 pos;
			do{
				pos = MeController.Me.GoCloth.transform.localPosition;
				// With a start speed of 10 and gravity 20, the rise lasts 0.5 seconds and peaks at
				// 100 / 40 = 2.5, which is the clamp height.
				pos.y += _speedY*Time.deltaTime;
				if(_speedY>0){
					_speedY -= aY*Time.deltaTime;
				}else{
					if(_nowFloatMaxTime<floatMaxTime){
						_nowFloatMaxTime++;
						// This cancels the fall step above, so the height holds for this frame.
						pos.y -= _speedY * Time.deltaTime;
					}else{
						// After the hold, the fall speeds up by 40 units per second each second.
						_speedY -= floatSpeed*4 * Time.deltaTime;
					}
				}
				
				if(pos.y<0){
					pos.y = 0;
				}else if(pos.y>2.5f){
					pos.y = 2.5f;
					_speedY = 0;
				}
				
				// _speedZ is nonzero only during a death float. It pushes the base backward along
				// its forward axis.
				if(_speedZ>0){
					Transform tf = MeController.Me.GoBase.transform;
					tf.localPosition -= tf.forward * _speedZ * Time.deltaTime;
				}
				
				MeController.Me.GoCloth.transform.localPosition = pos;
				
				yield return 0;
			}while(pos.y>0 && MeController.Me.GoCloth != null);
			
			// A normal float returns to stand only if the state is still a float state. A death
			// float never does.
			if(MeController.ACTControler.State == ActionControler.Action_state_float_up_start
				|| MeController.ACTControler.State == ActionControler.Action_state_float_static){
				if(!_isDeathFloating){
					MeController.ACTControler.SetState(ActionControler.Action_state_stand);
				}
			}
			
			
			_isFloating = false;
			_isDeathFloating = false;
			_floatingEnum = null;
			_speedY = 0;
			//将是否被忽略的处理丢到这个回调中，因为协成是等真正结束时才结束的，而外部并不知道协成什么时候结束
			if(floatEndCallback!=null){
				// The callback gets the backward speed before that speed is reset.
				floatEndCallback(_speedZ);
			}
			_speedZ = 0;
		}
		
		private void EffectCallback(){
			//掉落处理
			if (_dropCallBack != null){
				_dropCallBack(this.MeController.Me);
			}
		}
		private void OnMoveEnd(){
			if (_dropCallBack != null){
				_dropCallBack(this.MeController.Me);
			}
		}
		
		#region -------------------冲锋------------------------

		public void Movement(float delay, float time, float movement){
			// Keeps the routine so StopMoveMent can cancel it. Starting a new dash stops the old
			// one first.
			StopMoveMent();
			StartCoroutine(routine = Movement_(delay,time, movement));
		}
		public void StopMoveMent(){
			if(routine != null){
				StopCoroutine(routine);
			}
			routine = null;
		}
		private System.Collections.IEnumerator routine;
		private System.Collections.IEnumerator Movement_(float delay, float time, float movement){
			if(delay > 0){
				yield return new WaitForSeconds(delay); 
			}
			// The target is fixed after the delay, from the position and facing at that moment.
			Vector3 targetPoint = transform.position + transform.forward * movement;
			float startTime = Time.time;
			float curTime = startTime;
			
			// Speed per second: for example, movement 6 over 0.5 seconds gives 12 units a second,
			// and each frame the dash moves 12 times that frame's elapsed time.
			float tmovement = movement / time;
			
			while(Time.time - startTime < time){
				yield return 0;
				Vector3 point = Vector3.MoveTowards(transform.position,targetPoint,tmovement * (Time.time - curTime));
				// If the next point cannot be walked, the dash ends without moving there.
				if(com.game.AppMap.Instance.mapParser.isCanMove(point.x,point.z)){
					transform.position = point;
				}else{
					break;
				}
				curTime = Time.time;
			}
			routine = null;
		}
		#endregion
	}
}
