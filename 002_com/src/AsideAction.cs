/*
 * Shows a narration line in the story view's shared aside window for a fixed time. Run fills the
 * label, shows the window and schedules Finish once the duration has passed. AfterPlayed hides the
 * window again.
 */
using System ;
using Com . Game . Module . Chat ;
using Com . Game . Module . Story ;
using UnityEngine ;
using com.game.module.test;

  namespace Com . Game . Module . Story
 {
	public  class  AsideAction :BaseAction
	{
		
		private String text ;
		
		private float duration ;
		
		private GameObject asideWindow ;
		
		private UILabel labAsideText ;
		
		public AsideAction ()
		{
			// 
		}
		
		/// <summary>
		/// The step can be interrupted only after the timer has called Finish.
		/// </summary>
		public override bool CanInterrupt
		{
			get{
				return finished ;
			}
		}

        /// <summary>
        /// Both switch flags are always true, so the player may advance this narration by hand.
        /// </summary>
        public override bool MannualSwitch
        {
            get { return true; }
        }

        public override bool CanMannualSwitch
        {
            get { return true; }
        }
		
		public override void ParseNode(XMLNode node)
		{
			text = node.GetValue("@text");
			duration = Convert.ToSingle(node.GetValue("@duration"), System.Globalization.CultureInfo.InvariantCulture);
			// A zero or negative duration, including a missing one that converts to 0, is replaced
			// by 2.
			if(duration <= 0.0f)
				duration = 2.0f;
		}
		
		public  override void  Run ()
		{
			asideWindow = Singleton<StoryView>.Instance.AsideWindow;
			labAsideText = Singleton<StoryView>.Instance.AsideText;
			labAsideText.supportEncoding = true ;
			labAsideText.text = text;
			// ShowEmotion reads processedText, so the label text must already be assigned.
			Singleton<   ChatView  >.Instance.ShowEmotion ( labAsideText ,labAsideText.processedText ,true ,28 );
			asideWindow.SetActive(true);
			vp_Timer.In(duration,new vp_Timer.Callback(Finish),1,0f,null);
		}

        public override void AfterPlayed()
        {
            asideWindow.SetActive(false);
        }
		
	}
}
