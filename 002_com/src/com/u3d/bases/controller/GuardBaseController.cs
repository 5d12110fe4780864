/*
 * Moves a guard pet in a circle of radius dis around its master's model. The pet eases toward a
 * point that turns at radianSpeed radians per second, raised by the configured height. Updates are
 * throttled to 0.01 s, and nothing moves until the controller, the pet display and the master
 * display all exist.
 */
using UnityEngine;
using com.game.vo;
using com.game.data;

using com.u3d.bases.display.controler;

namespace com.u3d.bases.controller
{
	/// <summary>
	/// 守护精灵 在玩家周围徘徊
	/// </summary>
	public class GuardBaseController:MonoBehaviour
	{
		public GuardVo guardVo;
		public BaseControler baseControler;
		
		public float dis = 1.4f;

		private readonly float PI2 = (float)(Mathf.PI* 2f);
		private float radian = 0;

		private Vector3 targetPos = new Vector3();

		private Vector3 lastMasterPos = new Vector3();

		private float radianSpeed = 2;

		private float timeInterval = 0f;
	
		public float moveLerp = 1.8F;

		public float rotateLerp = 1.8f;

		void Update () 
		{
			// Frames closer than 0.01 s apart are skipped. Later steps use only the current
			// frame's deltaTime, not the time that was skipped.
			timeInterval += Time.deltaTime;
			if(timeInterval < 0.01f) return;

			timeInterval = 0;

			if(baseControler == null || baseControler.Me == null || baseControler.Me.GoBase == null) return;


			if(guardVo != null && guardVo.MasterDisplay != null && guardVo.MasterDisplay.GoCloth != null)
			{
				Vector3 posTar = guardVo.MasterDisplay.GoCloth.transform.position;
				Vector3 sPos = baseControler.Me.GoBase.transform.position;

				float heightF= 0f;

				// With dis 1.4, angle 0 gives the offset (1.4, 0, 0) and angle π/2 gives (0, 0,
				// 1.4). The angle wraps to 0 at 2π.
				Vector3 fPos = new Vector3(dis, 0, dis);
				radian += Time.deltaTime * radianSpeed;
				// Eases the speed back up by 0.05 per update when it has been set below 2.
				if(radianSpeed < 2)
				{
					radianSpeed += 0.05f;
				}
				
				if (radian >= PI2) radian = 0;
				fPos.x = (float)System.Math.Cos((double)radian) * fPos.x;
				fPos.z = (float)System.Math.Sin((double)radian) * fPos.z;				
					
				targetPos = posTar + fPos;

				if(guardVo.SysGuardVo != null)
				{
					// The height is stored in thousandths; 500 raises the pet by 0.5 units.
					targetPos.y += guardVo.SysGuardVo.height / 1000f; 
				}

				// The pet covers a rotateLerp × deltaTime share of the gap each update, so it
				// trails the orbit point.
				baseControler.Me.GoBase.transform.position = Vector3.Lerp(sPos, targetPos, rotateLerp * Time.deltaTime);
			}

		}
	}
}
