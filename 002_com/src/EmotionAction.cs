/*
 * Shows an emotion icon beside the speaking character, building on the talk step. Run shows the
 * left or right sprite, and Finish, Clear and AfterPlayed all hide it again.
 */
using System ;
using Com . Game . Module . Story ;
using com.u3d.bases.display.character;
using UnityEngine ;
using Com . Game . Module . Manager ;
using com.u3d.bases.debug;
using com . game . module . test ;


namespace Com . Game . Module . Story
{
	public  class  EmotionAction :TalkAction
	{
		
		private String key ;
		
		private UISprite sprEmotion ;
		
		public EmotionAction ()
		{}
		
		public override void ParseNode(XMLNode node)
		{
			base.ParseNode(node);
			key = node.GetValue("@key");
		}
		
		public  override void  Run ()
		{
			base.Run();
			// Ids -1 and -2 use the left sprite; every other id uses the right one.
			if("-1" == npcId || "-2" == npcId)
			{
				sprEmotion = Singleton<StoryView>.Instance.LeftEmotionSprite;
			}
			else
			{
				sprEmotion = Singleton<StoryView>.Instance.RightEmotionSprite;
			}
			sprEmotion.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("ChatAtlas");
			// For a key of "3", the sprite name is "bq3 (1)".
			sprEmotion.spriteName = "bq" + key + " (1)";
			sprEmotion.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Clearing goes through Finish, which also hides the sprite.
		/// </summary>
		public  override void  Clear ()
		{
			Finish();
		}
		
		protected  override void  Finish ()
		{
			base.Finish ( ) ;
			// Runs after base.Finish, so the sprite is hidden every time the step finishes.
			sprEmotion . gameObject . SetActive ( false ) ;
		}
		
		public  override void  AfterPlayed ()
		{
			base . AfterPlayed ( ) ;
			sprEmotion . gameObject . SetActive ( false ) ;
		}
	}
}
