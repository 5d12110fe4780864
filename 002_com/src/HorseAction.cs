/*
 * Story step that stores its node's @state attribute; Run does no work.
 */
using Com . Game . Module . Story ;
using UnityEngine ;

  namespace Com . Game . Module . Story
 {
	public  class  HorseAction :BaseAction
	{
		
		private string state ;
		
		public HorseAction ()
		{
			// 
		}
		
		public override void ParseNode(XMLNode node)
		{
			state = node.GetValue("@state");
		}
		
		public  override void  Run ()
		{}
		
	}
}
