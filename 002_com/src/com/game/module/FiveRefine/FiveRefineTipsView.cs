/*
 * Battle overlay for trial maps that announces the end of a run and then leaves the dungeon.
 * TryOpen is the BattleViewNode hook. On a trial map it opens the battle's top view and this view,
 * and moves the drop item position; on any other map it closes itself. Over shows one of three end
 * messages and schedules the exit two seconds later, and Update carries the exit out.
 */
using UnityEngine;

using com.net;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.fight.vo;
using com.game.module.fight.arpg;
using com.game.module.fight;
using com.game.utils;
using com.game.vo;

using Proto;
using Com.Game.Module.Copy;
using com.game.module.battle;
using com.game.module.map;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineTipsView : BaseView<FiveRefineTipsView>, BattleViewNode
    {
        private UILabel labOver;
        /// <summary>
        /// Game time at which Update leaves the dungeon; 0 means no exit is pending.
        /// </summary>
        private float quitTime;
        public override ViewLayer layerType {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            labOver = this.FindInChild<UILabel>("over");
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labOver, false);
            // Reset on every open so an exit scheduled in an earlier run does not fire.
            quitTime = 0;
        }
        public override void RegisterUpdateHandler()
        {
				
        }
        public override void CancelUpdateHandler()
        {

        }

        private void UpdateBossHandler(object sender, int code)
        {
            
        }

        public override void Update()
        {
            if (quitTime > 0 && Time.time > quitTime)
            {
                // Cleared first so the exit runs only once.
                quitTime = 0;
                // A living player quits the dungeon normally, while a dead one goes through the
                // fail view's revive-and-return path.
                if(MeVo.instance.CurHp > 0){
                    CopyMode.Instance.ApplyQuitCopy();
                }else{
                    CopyFailView.Instance.ReviveReturnCity();
                }
            }
        }


        public void Over(byte type)
        {
            switch (type)
            {
                case 1:
                    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_300"); 
                    break;
                case 2:
                    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_400"); 
                    break;
                case 3:
				    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_500"); 
                    break;
                // Any type other than 1, 2 or 3 shows nothing and schedules no exit.
                default:
                    return;
            }
            NGUITools.SetActive(labOver, true);
			// The label starts at triple size and shrinks to normal over 0.2 seconds.
			labOver.transform.localScale = new Vector3(3f,3f,3f);
			TweenScale.Begin(labOver.gameObject,0.2f,Vector3.one);
            this.quitTime = Time.time + 2f;        
        }

        public bool TryOpen(BattleView battle)
        {
            if (Singleton<FiveRefineMode>.Instance.IsFiveRefineMap(AppMap.Instance.mapParser.MapId))
            {
                battle.OpenTopView();
                OpenView();
                battle.SetDropItemPos(new Vector3(-55f, -184.6f, 0f));
                return true;
            }
            CloseView();
            return false;
        }
    }
}
