/*
 * Zooms the story camera by a factor read from the script over a given duration, then finishes.
 */
using System ;
using Com . Game . Module . Story ;
using UnityEngine ;
using com . game . module . test ;
using com . game . module . map ;

  namespace Com . Game . Module . Story
 {
	public  class  CameraZoomAction :BaseAction
	{
		
		private float value ;
		
		private float duration ;
		
		public CameraZoomAction ()
		{
			// 
		}
		
		public override bool CanInterrupt
		{
			get{
				// A blocking zoom can be interrupted at once; otherwise only after Finish.
				return block || finished ;
			}
		}
		
		public override void ParseNode(XMLNode node)
		{
			value  = Convert.ToSingle(node.GetValue("@value"), System.Globalization.CultureInfo.InvariantCulture);
			duration = Convert . ToSingle ( node . GetValue ( "@duration" ) , System.Globalization.CultureInfo.InvariantCulture ) ;
			block = Convert.ToBoolean(node.GetValue("@block"));
			// Positive values are inverted, so 2 becomes 0.5 and 0.5 becomes 2; zero or negative
			// values pass through unchanged.
			if(value > 0.0f)
				value = 1.0f / value;
		}
		
		public  override void  Run ()
		{
			Singleton<MapControl> . Instance . MyCamera . ZoomCamera(value,duration);
			// Finish is timed to the zoom's duration.
			vp_Timer . In ( duration ,new vp_Timer . Callback ( Finish ) ,1 ,0f ,null ) ;
		}
	}
}
