/*
 * Shakes the camera for a duration read from the script and finishes the step when that duration
 * ends.
 */
using System ;
using com . game . manager ;
using Com . Game . Module . Story ;
using UnityEngine ;

  namespace Com . Game . Module . Story
 {
	public  class  CameraShockAction :BaseAction
	{
		
		private int shockType ;
		
		private float duration ;
		
		public CameraShockAction ()
		{
			// 
		}
		
		public override bool CanInterrupt
		{
			get{
				return finished ;
			}
		}
		
		public override void ParseNode(XMLNode node)
		{
			shockType = Convert.ToInt32(node.GetValue("@shockType"));
			duration = Convert.ToSingle(node.GetValue("@duration"), System.Globalization.CultureInfo.InvariantCulture);
			
		}
		
		public  override void  Run ()
		{
			// The shake and the Finish timer use the same duration, so the step ends together with
			// the shake.
			CameraEffectManager . TweenShakeCamera ( 0f ,duration ) ;
			vp_Timer . In ( duration ,new vp_Timer . Callback ( Finish ) ,1 ,0f ,null ) ;
		}
	}
}
