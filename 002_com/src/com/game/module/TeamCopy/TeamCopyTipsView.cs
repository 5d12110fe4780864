/*
 * Shows the top three damage dealers during a team copy battle and, when the player the camera
 * follows dies, moves the camera to a living teammate. TryOpen opens the view only on team copy
 * maps, and only TeamCopyMode's dataUpdated code 5 refreshes the list. RoleDead and Update share
 * the time and changeTime fields: RoleDead starts a countdown when the local player dies, and
 * Update counts it down once per second and calls ChangeCameraTarget when it reaches zero. If the
 * followed teammate dies instead, the camera switches at once.
 */
using System;
using com.game.module.test;
using UnityEngine;
using com.game.module.map;
using com.game.manager;
using com.game.vo;
using PCustomDataType;
using com.game;
using com.game.module.battle;
using com.u3d.bases.display.character;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyTipsView: BaseView<TeamCopyTipsView>, BattleViewNode
    {
        /// <summary>
        /// Row labels for the three ranking slots; index i maps to child "list/(i+1)".
        /// </summary>
        private UILabel[] labTopList;
        private UILabel[] labDamageList;
        private UILabel labChange;
        /// <summary>
        /// Countdown steps left; 0 means no countdown is running.
        /// </summary>
        private int time;
        /// <summary>
        /// Game time after which Update may take the next countdown step.
        /// </summary>
        private float changeTime;

        public TeamCopyTipsView()
        {
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            this.labTopList = new UILabel[3];
            this.labDamageList = new UILabel[3];

            for (int i = 0; i < 3; i++)
            {
                this.labTopList[i] = this.FindInChild<UILabel>("list/" + (i + 1) + "/name");
                // Blanks the template text so no row shows stale content before damage data
                // arrives.
                this.labTopList[i].text = null;
                this.labDamageList[i] = this.FindInChild<UILabel>("list/" + (i + 1) + "/num");
                this.labDamageList[i].text = null;
            }

            this.labChange = this.FindInChild<UILabel>("change");
            NGUITools.SetActive(this.labChange, false);
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(this.labChange, false);
            this.time = 0;
            this.changeTime = 0;
            this.UpdateDamageList();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamcopyHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamcopyHandler;
        }

        private void UpdateTeamcopyHandler(object sender, int code)
        {

            if (code == 5)
            {
                this.UpdateDamageList();
            }

        }

        /// <summary>
        /// Fills rows from damageList in order up to its count and blanks the rest; with two
        /// entries, row three is cleared.
        /// </summary>
        private void UpdateDamageList()
        {

            for (int i = 0; i < 3; i++)
            {
                if (i < Singleton<TeamCopyMode>.Instance.damageList.Count)
                {
                    PMemberDamage damageVo = Singleton<TeamCopyMode>.Instance.damageList[i];
                    this.labTopList[i].text = damageVo.name;
                    this.labDamageList[i].text = damageVo.damage.ToString();
                }
                else
                {
                    this.labTopList[i].text = null;
                    this.labDamageList[i].text = null;
                }
            }

        
        }

        public override void Update()
        {
            // With time = 4 and changeTime = 0 from RoleDead, the first frame shows 3, then 2 and
            // 1 a second apart, and the camera switches about three seconds after the first step.
            if (this.time > 0 && Time.time > this.changeTime)
            {
                this.changeTime = Time.time + 1;
                this.time--;
                NGUITools.SetActive(this.labChange, true);
                this.labChange.text = this.time + LanguageManager.GetWord("TeamCopyTipsView_100");

                // On the last step the label is shown and hidden in the same frame, so "0" never
                // appears.
                if (this.time == 0)
                {
                    NGUITools.SetActive(this.labChange, false);
                    this.ChangeCameraTarget();
                }
            }
        }

        // 切换摄像机到其他玩家
        private void ChangeCameraTarget()
        {
            // The camera defaults to the local player's own model.
            Transform meTransform = AppMap.Instance.me.GoBase.transform;

            // The camera moves to a teammate only when the local player's HP is exactly zero;
            // otherwise it returns to the local player.
            if (MeVo.instance.CurHp == 0)
            {
                meTransform = this.GetTeammateTransform();
            }

            // If no teammate is alive, the camera falls back to the local player rather than
            // getting a null target.
            if (meTransform == null)
            {
                meTransform = AppMap.Instance.me.GoBase.transform;
            }

            Singleton<MapControl>.Instance.MyCamera.MeTransform = meTransform;
        }

        /// <summary>
        /// Returns the first player in playerList that is not the local player and has HP above
        /// zero, or null if there is none.
        /// </summary>
        private Transform GetTeammateTransform()
        {
            foreach (PlayerDisplay playerDisplay in AppMap.Instance.playerList)
            {
                PlayerVo playerVo = playerDisplay.GetMeVoByType<PlayerVo>();

                if (playerVo.Id != MeVo.instance.Id && playerVo.CurHp > 0)
                {
                    return playerDisplay.GoBase.transform;
                }
            }
            return null;
        }

        /// <summary>
        /// 死亡
        /// </summary>
        public void RoleDead(ulong roleId, Transform transform)
        {
            //摄像机不再跟踪了
            if (Singleton<MapControl>.Instance.MyCamera.MeTransform != transform)
            {
                // The death is ignored unless the dead role is the one the camera is following.
                return;
            }

            //找不到队友了
            if (this.GetTeammateTransform() == null)
            {
                // With no living teammate there is nowhere to move the camera, so no countdown
                // starts.
                return;
            }


            if (roleId == MeVo.instance.Id)
            {
                // Resetting changeTime to 0 makes the first countdown step run on the next Update.
                this.time = 4;
                this.changeTime = 0;
                // 开始倒计时
            }
            else
            {
                this.ChangeCameraTarget();
            }
        }

        #region BattleViewNode成员
        public bool TryOpen(BattleView battle)
        {
            // Outside team copy maps the view is closed, so it does not stay open from an earlier
            // battle.
            if (Singleton<TeamCopyMode>.Instance.IsTeamCopyMap())
            {
                battle.OpenTopView();
                this.OpenView();
                return true;
            }
            else
            {
                this.CloseView();
                return false;
            }
        }
        #endregion
    }
}
