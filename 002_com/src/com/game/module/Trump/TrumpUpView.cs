/*
 * Shows a popup after a trump is raised in star or quality, comparing a snapshot of the trump from
 * before the upgrade with its current state in TrumpMode. OpenView stores the upgrade type and the
 * old snapshot before it opens the base view. HandleAfterOpenView then reads both and calls
 * showViewUpStar or showViewUpQuality, and each of those first fills the two comparison cards
 * through showBaseInfo. Init makes a click on the mask close the view and starts an asynchronous
 * load of a background effect. Closing clears trumpVoOld in TrumpMode.
 */
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.consts;

namespace Com.Game.Module.Trump {

	class TrumpUpView : BaseView<TrumpUpView> {

		UISprite bg;

		UIWidgetContainer mask;

		/// <summary>
		/// Upgrade kind set by OpenView; values other than upStar and upQuality fill no content.
		/// </summary>
		TrumpUpType type;

		/// <summary>
		/// Snapshot from before the upgrade. The current state is looked up by its Id.
		/// </summary>
		TrumpVo trumpOldVo;

		public TrumpUpView()
        {
        }

		public override ViewLayer layerType {
			get { return ViewLayer.TopUILabyer; }
		}

        public override bool isShowTween
        {
			get {return true;}
		}

		public override void Destroy()
		{
            bg = null;
            trumpOldVo = null;
        }
		
		protected override void Init(){


			bg = this.FindInChild<UISprite>("info/background");
			mask = this.FindInChild<UIWidgetContainer>("mask");

            mask.onClick = (GameObject go) =>
                {
                    CloseView();
                };

			var url =UrlUtils.GetUIEffectUrl("30017");
			// The load finishes later; BgEffectCreatedCallback checks that the view still exists.
			AssetManager.Instance.LoadAsset<GameObject>(url,BgEffectCreatedCallback);
		}
		
		protected override void HandleAfterOpenView()
		{
            SoundMgr.Instance.PlayUIAudio("3017");
			NGUITools.SetLayer(mask.gameObject, LayerMask.NameToLayer("Viewport"));
            if (type == TrumpUpType.upStar)
            {
                showViewUpStar(trumpOldVo);
            }
            else if (type == TrumpUpType.upQuality)
            {
                showViewUpQuality(trumpOldVo);
            }

            // Toggling the object off and on fires OnDisable and OnEnable on its components after
            // the content has been filled in.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
		}

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            Singleton<TrumpMode>.Instance.trumpVoOld = null;
        }

		/// <summary>
		/// Parents the loaded effect under this view at a fixed offset and multiplies each particle
		/// system's start size and start speed by 1.2, so a start size of 2 becomes 2.4.
		/// </summary>
		void BgEffectCreatedCallback(GameObject obj)
		{
            if (gameObject == null)
            {
                return;
			}
			var effectObj = NGUITools.AddChild(gameObject, obj);
			
			var url =UrlUtils.GetUIEffectUrl("30017");
			CommonEffectControler.DoGameObject(effectObj,url);
			effectObj.transform.localPosition=new Vector3(-12.5f,200);
			var particle=effectObj.GetComponentsInChildren<ParticleSystem>(true);
			for(int i=0;i<particle.Length;i++){
				var item=particle[i];
				item.startSize*=1.2f;
				item.startSpeed*=1.2f;
			}

			NGUITools.SetLayer(effectObj,LayerMask.NameToLayer("TopUI"));
		}
		
		public override void CloseView()
		{
			base.CloseView();
		}

        /// <summary>
        /// type and oldVo are stored before base.OpenView because HandleAfterOpenView reads them.
        /// </summary>
        public void OpenView(TrumpUpType type, TrumpVo oldVo)
        {
            this.type = type;
            this.trumpOldVo = oldVo;
            base.OpenView();
        }

        /// <summary>
        /// Finds the first normal skill that is open in the new state but not in the old. The loop
        /// runs over the old list's count and indexes the new list with the same index. Showing an
        /// unlocked skill makes the background 295 high; with none, it is 212.
        /// </summary>
        private void showViewUpQuality(TrumpVo oldVo)
        {
            NGUITools.FindChild(gameObject, "info/title1").SetActive(true);
            NGUITools.FindChild(gameObject, "info/title2").SetActive(false);
            TrumpVo newVo=Singleton<TrumpMode>.Instance.GetTrumpById((uint)oldVo.Id);
            showBaseInfo(oldVo,newVo);


            bool showSkill = false;
            int normalSkillIndex=0;
            for (int i = 0; i < oldVo.normalSkillList.Count; i++)
            {
                if (newVo.normalSkillList[i].isOpen && !oldVo.normalSkillList[i].isOpen)
                {
                    showSkill = true;
                    normalSkillIndex = i;
                    break;
                }
                if (showSkill)
                    break;
            }

            GameObject gSkill = NGUITools.FindChild(gameObject, "info/skill");
            gSkill.SetActive(showSkill);
            if (showSkill)
            {
                bg.SetDimensions(bg.width, 295);
                TrumpNormalSkillVo skillVo = newVo.normalSkillList[normalSkillIndex];
                string name = string.Format(LanguageManager.GetWord("TrumpUpView_100"), skillVo.skillInfo.name);
                NGUITools.FindInChild<UILabel>(gSkill, "title").text = name;

                string desc = skillVo.skillInfo.desc;
                NGUITools.FindInChild<UILabel>(gSkill, "desc").text = desc;

                UISprite skillIcon = NGUITools.FindInChild<UISprite>(gSkill, "icon");
                skillIcon.atlas =Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                skillIcon.spriteName = skillVo.skillInfo.icon.ToString();
            }
            else
            {
                bg.SetDimensions(bg.width, 212);
            }
        }

        /// <summary>
        /// The skill panel is always shown here, with the talent skill's icon and the new star
        /// count in its text, and the background is 295 high.
        /// </summary>
        private void showViewUpStar(TrumpVo oldVo)
        {
            bg.SetDimensions(bg.width, 295);
            NGUITools.FindChild(gameObject, "info/title1").SetActive(false);
            NGUITools.FindChild(gameObject, "info/title2").SetActive(true);
            TrumpVo newVo=Singleton<TrumpMode>.Instance.GetTrumpById((uint)oldVo.Id);
            showBaseInfo(oldVo,newVo);

            SysSkillBaseVo talSkillVo=BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(newVo.talentSkill);
            GameObject gSkill = NGUITools.FindChild(gameObject, "info/skill");
            gSkill.SetActive(true);
            string name = LanguageManager.GetWord("TrumpUpView_200");
            NGUITools.FindInChild<UILabel>(gSkill, "title").text = name;

            string desc = string.Format(LanguageManager.GetWord("TrumpUpView_300"),newVo.pTrump.star);
            NGUITools.FindInChild<UILabel>(gSkill, "desc").text = desc;
            
            UISprite skillIcon = NGUITools.FindInChild<UISprite>(gSkill, "icon");
            skillIcon.atlas =Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            skillIcon.spriteName = talSkillVo.icon.ToString();

        }
        
        /// <summary>
        /// Card 1 is drawn from the old trump's template id and card 2 from the new unique id; only
        /// card 1's border is set here, from the old quality. The fight and name labels show old
        /// beside new.
        /// </summary>
        private void showBaseInfo(TrumpVo oldVo,TrumpVo newVo)
        {
            GameObject card1 = NGUITools.FindChild(gameObject, "info/1");
            GameObject card2 = NGUITools.FindChild(gameObject, "info/2");

            Singleton<ItemManager>.Instance.InitItem(card1, oldVo.trumpId, ItemType.Trump);
            Singleton<ItemManager>.Instance.InitItemByUId(card2, TrumpVo.long2int(newVo.Id), ItemType.Trump);
            NGUITools.FindInChild<UISprite>(card1, "pzk").spriteName = TrumpLogic.GetTrumpColorBorder(oldVo.pTrump.quality);

            SetStars(card1, oldVo.pTrump.star);
            SetStars(card2, newVo.pTrump.star);

            NGUITools.FindInChild<UILabel>(gameObject, "info/fightValue/label1").text = string.Format(LanguageManager.GetWord("TrumpUpView_400"), oldVo.fight);
            NGUITools.FindInChild<UILabel>(gameObject, "info/fightValue/label2").text = newVo.fight.ToString();

            NGUITools.FindInChild<UILabel>(gameObject, "info/name/label1").text = TrumpLogic.GetGradeDes(oldVo.pTrump.quality, oldVo.Name);
            NGUITools.FindInChild<UILabel>(gameObject, "info/name/label2").text = TrumpLogic.GetGradeDes(newVo.pTrump.quality, newVo.Name);

        }

        /// <summary>
        /// Turns on the children stars/1 to stars/7 whose index does not exceed starnum. A starnum
        /// of 3 shows 1 to 3 and hides 4 to 7; any value above 7 shows all seven.
        /// </summary>
        private void SetStars(GameObject go, uint starnum)
        {
            for (int i = 1; i <= 7; i++)
            {
                NGUITools.FindChild(go, "stars/" + i).SetActive(i <= starnum);
            }
        }
	}
}
