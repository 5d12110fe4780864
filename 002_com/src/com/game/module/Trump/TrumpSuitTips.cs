/*
 * Wraps a tip panel GameObject holding three labels. The constructor finds the labels once, show
 * fills them from a SysTrumpSuit and activates the panel, and hide deactivates it.
 */
using com.game.data;
using com.game.manager;

namespace Com.Game.Module.Trump
{
    class TrumpSuitTips
    {
        public UnityEngine.GameObject gameObect;

        private UILabel txt1;
        private UILabel txt2;
        private UILabel txt3;

        public TrumpSuitTips(UnityEngine.GameObject go)
        {
            this.gameObect = go;
            init();
        }

        public void init()
        {
            this.txt1 = NGUITools.FindInChild<UILabel>(gameObect, "txt1");
            this.txt2 = NGUITools.FindInChild<UILabel>(gameObect, "txt2");
            this.txt3 = NGUITools.FindInChild<UILabel>(gameObect, "txt3");
        }

        public void show(SysTrumpSuit suit)
        {
            this.txt1.text = suit.name;
            this.txt2.text = suit.intro;
            // The third label shows the description of the skill config whose id is the suit's
            // effect_skill, cast to uint.
            this.txt3.text = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)suit.effect_skill).desc;
            SetAcitve(true);
        }

        public void hide()
        {
            SetAcitve(false);
        }

        public void SetAcitve(bool value)
        {
            gameObect.SetActive(value);
        }

        /// <summary>
        /// Only drops the reference; show, hide and SetAcitve all use gameObect, so call them
        /// before destroy.
        /// </summary>
        public void destroy()
        {
            gameObect = null;
        }
    }
}
