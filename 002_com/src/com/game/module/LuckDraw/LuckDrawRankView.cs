/*
 * Shows the lucky-draw ranking panel: Init finds its widgets and asks LuckDrawMode for rank data,
 * and when the mode reports the rank update code the view fills in the prize wing, its attribute,
 * the player name, the amount spent and the top three rows, builds a role model wearing that wing,
 * and starts a countdown. The countdown works on a local copy of the end time, taking one off per
 * vp_Timer tick and rescheduling only while TimeUpdate stays true. Destroy clears that flag and
 * disposes the model.
 */
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;



namespace Com.Game.Module.LuckDraw
{
	public class LuckDrawRankView : BaseView<LuckDrawRankView>
    {
        private SpinWithMouse modelSpin;
        private RoleDisplay RoleModel;
        private GameObject modelContainer;
        private GameObject rank;
        private GameObject rank1;
        private GameObject rank2;
        private GameObject rank3;
        private UILabel lblRankExplain;
        private UILabel lblWingName;
        private UILabel lblProperty;
        private UILabel lblPlayerName;
        private UILabel lblTimeEnd;
        private UILabel lblConsume;

        private uint wingId;
        //控制倒计时更新
        private bool TimeUpdate;
        //倒计时时间
        private uint time_end;
        public override string url
        {
            get { return "UI/LuckDraw/LuckDrawRankView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            // Sets LuckDrawView's object active again before closing this view.
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                Singleton<LuckDrawView>.Instance.gameObject.SetActive(true);
                CloseView();
            };
            lblWingName = this.FindInChild<UILabel>("left/wing_name");
            lblProperty = this.FindInChild<UILabel>("left/wing_shuxing");
            lblRankExplain = this.FindInChild<UILabel>("right/shuoming");
            lblPlayerName = this.FindInChild<UILabel>("right/player/lbl_player");
            lblTimeEnd = this.FindInChild<UILabel>("right/time/lbl_time");
            lblConsume = this.FindInChild<UILabel>("right/consume/lbl_consume");
            rank = FindChild("right/rank/rank_title");
            rank1 = FindChild("right/rank/rank1");
            rank2 = FindChild("right/rank/rank2");
            rank3 = FindChild("right/rank/rank3");
            modelSpin = this.FindInChild<SpinWithMouse>("left/rolewing/roleBg");
            modelContainer = FindChild("left/rolewing/modelContainer");
            // Sent last, once every label and rank row has been found, because DataUpdated writes
            // into them when the rank data arrives.
            Singleton<LuckDrawMode>.Instance.SendGetLuckDrawRank();
        }
        protected override void HandleAfterOpenView()
        {
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated += DataUpdated;

        }
        public override void CancelUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // The mode's event is shared, so any other update code is ignored here.
            if (code == Singleton<LuckDrawMode>.Instance.UPDATE_RANK)
            {
                // Order matters: this call sets wingId, which loadRoleMode uses, and time_end,
                // which showTime counts down.
                getWingAndPlayerName();
                getRankData();
                loadRoleMode();
                showTime();
                // Each rank update starts a tick chain; ChangeTime continues it only while
                // showTime left TimeUpdate true.
                vp_Timer.In(1f, new vp_Timer.Callback(ChangeTime));
            }
        }
        private void getRankData()
        {
            List<PDrawRank> lList = Singleton<LuckDrawMode>.Instance.RankList;
            if (lList.Count > 0)
            {
                for (int i = 0; i < lList.Count; i++)
                {
                    // Rows are shown by entry count, not by pos. For example, with two entries
                    // rank3 is hidden. An entry is drawn into the row matching its pos, and a pos
                    // outside 1 to 3 is skipped.
                    rank1.SetActive(lList.Count >= 1);
                    rank2.SetActive(lList.Count >= 2);
                    rank3.SetActive(lList.Count >= 3);
                    switch (lList[i].pos)
                    {
                        case 1:
                            MakeRankRow(rank1, lList[i]);
                            break;
                        case 2:
                            MakeRankRow(rank2, lList[i]);
                            break;
                        case 3:
                            MakeRankRow(rank3, lList[i]);
                            break;
                    }
                }

            }
            else
            {
                rank1.SetActive(false);
                rank2.SetActive(false);
                rank3.SetActive(false);
            }
        }
        private void MakeRankRow(GameObject parent, PDrawRank prank)
        {
            // The local player's own entry is tinted green and all others white; each text is
            // closed with the NGUI [-] tag.
            string color = prank.name == MeVo.instance.Name ? "[03cc04]" : "[FFFFFF]";
            NGUITools.FindInChild<UILabel>(parent, "paiming").text = color + prank.pos.ToString() + "[-]";
            NGUITools.FindInChild<UILabel>(parent, "name").text = color + prank.name + "[-]";
            NGUITools.FindInChild<UILabel>(parent, "money").text = color + prank.diam.ToString() + "[-]";
        }
        private void getWingAndPlayerName()
        {
            time_end = Singleton<LuckDrawMode>.Instance.Time_End;
            uint lWingId = Singleton<LuckDrawMode>.Instance.Wing_Id;
            SysItemVo lItemVo = BaseDataMgr.instance.getGoodsVo(lWingId);
            // The wing id for the model and for SysWingChangeVo comes from the item's other field;
            // uint.Parse throws if it is not a plain number.
            wingId = uint.Parse(lItemVo.other);

            string playerName = Singleton<LuckDrawMode>.Instance.Player_Name;
            // An empty player name falls back to a language text.
            lblPlayerName.text = "[FFde00]" + (playerName != string.Empty ? string.Format("[FFde00]{0}[-]", playerName) : LanguageManager.GetWord("LuckDrawRankView_100")) + "[-]";
            lblConsume.text = "[FFde00]" + Singleton<LuckDrawMode>.Instance.Consume_Money.ToString() + "[-]";

            string wingName = lItemVo.name;
            lblWingName.text = string.Format("[FFde00]{0}[-]", wingName);
            lblRankExplain.text = LanguageManager.GetWord("LuckDrawRankView_200") + string.Format("[FFde00]{0}[-]", wingName) + LanguageManager.GetWord("LuckDrawRankView_300");

            SysWingChangeVo sysWingVo = BaseDataMgr.instance.GetDataById<SysWingChangeVo>(wingId);
            // att gives an attribute type followed by a value, e.g. type then 120 gives "<name>+
            // 120". With fewer than two numbers the label keeps its old text.
            int[] lArr = StringUtils.GetStringToInt(sysWingVo.att);
            if (lArr.Length >= 2) 
            {
                string sz = VoUtils.GetRoleAttr(lArr[0]);
                string key = sz + "+ " + lArr[1].ToString();
                lblProperty.text = "[03cc04]" + (key != null ? string.Format("[03cc04]{0}[-]", key) : null) + "[-]";
            }
        }
        private void ChangeTime()
        {
            if (TimeUpdate)
            {
                showTime();
                vp_Timer.In(1f, new vp_Timer.Callback(ChangeTime));
            }
        }
        private void showTime()
        {
            // Takes one off before drawing, so the first display right after an update is already
            // one second below Time_End.
            if (time_end > 0)
            {
                time_end--;
            }
            // At zero, ticking stops and the label shows a red 00：00：00.
            if (time_end <= 0)
            {
                TimeUpdate = false;
                lblTimeEnd.text = "[db0d0d]00：00：00[-]";
                return;
            }

            // Example: 93784 gives totalDay 1 and lDay 7384, so totalHour 2, totalMin
            // (93784-86400-7200)/60 = 3, and totalSec 93784%60 = 4.
            uint totalDay = time_end / 86400;
            uint lDay = time_end - totalDay * 86400;
            uint totalHour = lDay / 3600;
            uint totalMin = (time_end - totalDay * 86400 - totalHour * 3600) / 60;
            uint totalSec = time_end % 60;

            // With a day or more left, only days and hours are shown and ticking stops. The label
            // is then not refreshed until another rank update. Under a day it shows red HH：MM：SS
            // and keeps ticking.
            if (totalDay >= 1)
            {
                TimeUpdate = false;
                lblTimeEnd.text = "[03cc04]" + string.Format("{0:D2}", totalDay) + LanguageManager.GetWord("LuckDrawRankView_400") + string.Format("{0:D2}", totalHour) + LanguageManager.GetWord("LuckDrawRankView_500");
            }
            else
            {
                TimeUpdate = true;
                lblTimeEnd.text = "[db0d0d]" + string.Format("{0:D2}", totalHour) + "：" + string.Format("{0:D2}", totalMin) + "：" + string.Format("{0:D2}", totalSec) + "[-]";
            }

        }
        private void loadRoleMode()
        {
            // The model is built once per view; later rank updates don't rebuild it even if wingId
            // changes.
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                // A wingId of 0 shows the player's own wing and star; otherwise the prize wing is
                // shown at star 0.
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, wingId == 0 ? MeVo.instance.WingId : wingId, wingId == 0 ? MeVo.instance.WingStar : (byte)0, LoadRoleCallBack);
            }
        }
        private void LoadRoleCallBack(GameObject go)
        {
            // The model can finish loading after this view's object is gone; nothing is attached
            // then.
            if (gameObject == null)
            {
                return;
            }

            //控制模型转动
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;
            SetModel();
        }

        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                // Turned 160 degrees about the vertical axis and moved to the TopUI layer so it
                // draws with the top-layer UI. The cloth collider is switched off.
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(160, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public override void Destroy()
        {
            // A pending ChangeTime still runs once but does not reschedule after this.
            TimeUpdate = false;
 	        if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }
	}
}
