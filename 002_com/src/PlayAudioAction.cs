/*
 * Starts one sound, chosen by subtype, and ends the step at once.
 */
using System ;
using Com . Game . Module . Story ;
using com . game.sound ;

  namespace Com . Game . Module . Story
 {
	public  class  PlayAudioAction :BaseAction
	{
		
		private String name ;
		
		private byte type;
		
		public PlayAudioAction ()
		{}
		
		public override bool CanInterrupt
		{
			get{
				return finished ;
			}
		}
		
		public override void ParseNode(XMLNode node)
		{
			name = node.GetValue("@name");
			type = Convert.ToByte(node.GetValue("@subtype"));
		}
		
		public  override void  Run ()
		{
			// Subtype 1 plays scene audio, 2 plays skill audio and 3 plays UI audio; any other
			// value plays nothing.
			switch(type)
			{
				case 1:
					SoundMgr . Instance . PlaySceneAudio (name ,true );
					break;
				case 2:
					SoundMgr . Instance . PlaySkillAudio(name ,0f ,1f ,false);
					break;
				case 3:
					SoundMgr . Instance . PlayUIAudio ( name ,0f ,false ) ;
					break;
			}
			// Finish runs right away, so the step does not wait for the sound to end.
			Finish();
		}
	}
}
