/*
 * Shows the quiz entry panel. It offers a start button while QuizMode's IsReady or IsStart flag is
 * set, and a closed panel otherwise. Init wires the buttons, picks the open or closed panel and
 * gives sprites without an atlas the ExperienceAtlas. Init runs again whenever QuizMode reports
 * code 2 or READY_QUIZ, so the panel follows the quiz state while it is open. Opening this view
 * closes ExperienceView.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.Quiz;
using com.game.vo;
using com.game.module.fight.vo;
using com.game.module.Role;
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.module.map;

namespace com.game.module.Quiz
{
    public class QuizView : BaseView<QuizView>
    {
        public QuizView()
        { }

        public override string url
        {
            get
            {
                return "UI/Quiz/QuizView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 49;
            }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("bg/rule").onClick = (go) =>
            {

                // panelID selects which rules text RulesView shows.
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };

            FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            GameObject open = FindChild("open");

            GameObject close = FindChild("close");

            // Re-evaluated on every Init, so a rerun after a state change swaps the panels. The
            // start button's handler is assigned only on this branch, and it switches scene
            // through MapMode.
            if(Singleton<QuizMode>.Instance.IsReady || Singleton<QuizMode>.Instance.IsStart )
            {
                open.SetActive(true);
                close.SetActive(false);

                //进入答题
                FindInChild<Button>("open/btn_start").onClick = (GameObject obj) =>
                {
                    Singleton<MapMode>.Instance.changeScene(40003, true, 5, 1.5f);
                };
            }
            else
            {
                open.SetActive(false);
                close.SetActive(true);
            }


            //图片统一处理
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("ExperienceAtlas");
            // Passing true includes inactive children, so sprites under the hidden panel also get
            // the atlas. Only sprites that have no atlas are changed.
            UISprite[] icons = this.gameObject.GetComponentsInChildren<UISprite>(true);

            foreach (UISprite icon in icons)
            {
                if (icon.atlas == null)
                {
                    icon.atlas = atlas;
                }
            }

        }

        protected override void HandleAfterOpenView()
        {
            Singleton<ExperienceView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<QuizMode>.Instance.dataUpdated += UpdateBossHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<QuizMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        private void UpdateBossHandler(object sender, int code)
        {
            // Reruns the whole Init. Every click handler there is set with =, so repeating it
            // replaces the handlers rather than adding duplicates.
            if(code == 2 || code == QuizMode.READY_QUIZ)
            {
                Init();
            }
        }
    }
}
