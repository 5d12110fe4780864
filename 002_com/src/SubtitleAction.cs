/*
 * Displays a subtitle in the story view's subtitle window. It works like a timed narration: Run
 * sets the text, shows the window and schedules Finish after the duration, and AfterPlayed hides
 * the window.
 */
using System ;
using Com . Game . Module . Chat ;
using Com . Game . Module . Story ;
using UnityEngine ;
using com.game.module.test;

  namespace Com . Game . Module . Story
 {
	public  class  SubtitleAction :BaseAction
	{
		
		private String text ;
		
		private float duration ;
		
		private GameObject subtitleWindow ;
		
		private UILabel subtitleText ;
		
		public SubtitleAction ()
		{
			// 
		}
		
		/// <summary>
		/// Interruptible only once the duration timer has finished the step.
		/// </summary>
		public override bool CanInterrupt
		{
			get{
				return finished ;
			}
		}
		
		public override void ParseNode(XMLNode node)
		{
			text = node.GetValue("@text");
			duration = Convert.ToSingle(node.GetValue("@duration"), System.Globalization.CultureInfo.InvariantCulture);
			// Zero or negative durations fall back to 2.
			if(duration <= 0.0f)
				duration = 2.0f;
		}
		
		public  override void  Run ()
		{
			subtitleWindow = Singleton<StoryView>.Instance.SubtitleWindow;
			subtitleText = Singleton<StoryView>.Instance.SubtitleText;
			subtitleText.supportEncoding = true ;
			subtitleText.text = text;
			// Renders emotion codes in the already assigned text onto the same label.
			Singleton<   ChatView  >.Instance.ShowEmotion ( subtitleText ,subtitleText.processedText ,true ,28 );
			subtitleWindow.SetActive(true);
			vp_Timer.In(duration,new vp_Timer.Callback(Finish),1,0f,null);
		}

        public override void AfterPlayed()
        {
            subtitleWindow.SetActive(false);
        }
		
	}
}
