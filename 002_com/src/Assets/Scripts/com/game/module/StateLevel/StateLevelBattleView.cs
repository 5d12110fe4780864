/*
 * Shows a "finished" label during battle that shrinks from three times its size to normal over 0.2
 * seconds. Three seconds after opening, it asks CopyMode to quit the copy and closes itself.
 * openFinishedView opens it, and Update polls the deadline kept in quitTime.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.battle;
using Com.Game.Module.Copy;

namespace Assets.Scripts.com.game.module.StateLevel {
    class StateLevelBattleView : BaseView<StateLevelBattleView>,BattleViewNode {
        private float quitTime = 0;
        public override ViewLayer layerType {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init() {
            base.Init();
        }

        public override void Destroy() {
            base.Destroy();
        }

        protected override void HandleAfterOpenView() {
            base.HandleAfterOpenView();
            UILabel finished = FindInChild<UILabel>("finished");
            NGUITools.SetActive(finished, true);
            finished.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(finished.gameObject, 0.2f, Vector3.one);
            // quitTime also acts as a flag: zero means no quit is pending, so Update does nothing
            // until the view has been opened.
            quitTime = Time.time + 3f;
        }

        public void openFinishedView() {
            OpenView();
        }

        public override void Update() {
            if(quitTime > 0 && Time.time>quitTime) {
                // Reset first so that the quit request and the close happen only once per opening.
                quitTime = 0;
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
                CloseView();
            }
        }

        public bool TryOpen(global::com.game.module.battle.BattleView battle) {
            return false;
        }
    }
}
