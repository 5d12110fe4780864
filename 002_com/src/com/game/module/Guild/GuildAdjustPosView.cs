/*
 * Lets a guild manager change one member's guild position. ShowWindow stores the member and opens
 * the view. HandleAfterOpenView and every UPDATE_POS_INFO event redraw each position slot from
 * GuildMode's PosNums, OpenLevels and per-position member counts. Each slot's button either
 * assigns the member to that position or dismisses them. Both paths close the view and then call
 * GuildMode.ManageGuild with operation 1 or 2. The member field must be set through ShowWindow
 * before the view opens, because UpdateInfo and both actions read it.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.debug;

namespace Com.Game.Module.Guild
{
    public class GuildAdjustPosView : BaseView<GuildAdjustPosView>
    {
        private Button btnClose;
        /// <summary>
        /// Maps a position number to its slot object; the key is taken from the slot GameObject's
        /// name.
        /// </summary>
        private Dictionary<byte, UnityEngine.GameObject> posObjs;
        private PCustomDataType.PGuildMember member;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            this.btnClose = FindInChild<Button>("content/btn_return");
            this.posObjs = new Dictionary<byte, UnityEngine.GameObject>();
            UnityEngine.GameObject posRoot = FindChild("content/pos");
            for (int i = 0; i < posRoot.transform.childCount; i++)
            {
                UnityEngine.GameObject o = posRoot.transform.GetChild(i).gameObject;

                // Every child under content/pos must be named with a number that fits in a byte,
                // or byte.Parse throws; two children with the same name make Add throw.
                byte pos = byte.Parse(o.name);
                posObjs.Add(pos, o);
                // The action is chosen from the button's current label. UpdateInfo writes
                // GuildView_1700 on the slot matching the member's own position and GuildView_1600
                // on the others, so the label decides between assigning and dismissing.
                NGUITools.FindInChild<Button>(o, "btn_oper").onClick = delegate(UnityEngine.GameObject obj)
                                                                       {
                                                                           Button comp = obj.GetComponent<Button>();
                                                                           // The position is read back from the button's parent
                                                                           // name, which is the same slot name used as the
                                                                           // dictionary key.
                                                                           byte posNum = byte.Parse(comp.gameObject.transform.parent.gameObject.name);
                                                                           if (comp.label.text == LanguageManager.GetWord("GuildView_1600"))
                                                                           {
                                                                               Assign(posNum);
                                                                           }
                                                                           else
                                                                           {
                                                                               Dismiss();
                                                                           }
                                                                       };
            }

            this.btnClose.onClick = this.CloseOnClick;
        }

        private void UpdateInfo()
        {
            GuildPosition myPos = (GuildPosition) this.member.position;
            Dictionary<byte, byte> openLevels = Singleton<GuildMode>.Instance.OpenLevels;
            Dictionary<byte, int> posNums = Singleton<GuildMode>.Instance.PosNums;
            foreach (KeyValuePair<byte, UnityEngine.GameObject> item in posObjs)
            {
                UILabel num = NGUITools.FindInChild<UILabel>(item.Value, "num");
                UILabel tip = NGUITools.FindInChild<UILabel>(item.Value, "tip");
                Button btn = NGUITools.FindInChild<Button>(item.Value, "btn_oper");
                int memNum = Singleton<GuildMode>.Instance.GetMemberNumByPos(item.Key);

                // A position missing from PosNums counts as not yet open. Its count shows
                // memNum/0, its button is hidden, and the tip shows the level from OpenLevels,
                // which must then contain that key.
                if (posNums.ContainsKey(item.Key))
                {
                    num.text = memNum + "/" + posNums[item.Key];
                    NGUITools.SetActive(tip, false);
                    btn.SetActive(true);

                    // Colour and enabled state are reset on every pass because the same slots are
                    // redrawn on each refresh.
                    btn.label.color = Color.white;
                    NGUITools.SetButtonEnabled(btn, true);
                    // On the member's current position the button offers dismissal instead of
                    // assignment.
                    if (myPos == (GuildPosition) item.Key)
                    {
                        btn.label.text = LanguageManager.GetWord("GuildView_1700");    //罢免
                    }
                    else
                    {
                        btn.label.text = LanguageManager.GetWord("GuildView_1600");
                        // A full position blocks assignment: with a limit of 2 and 2 members, the
                        // button is greyed out and disabled.
                        if (memNum >= posNums[item.Key])
                        {
                            btn.label.color = Color.gray;
                            NGUITools.SetButtonEnabled(btn, false);
                        }
                    }
                }
                else
                {
                    num.text = memNum + "/0";
                    NGUITools.SetActive(tip, true);
                    btn.SetActive(false);
                    tip.text = string.Format(LanguageManager.GetWord("GuildView_1800"),
                                             openLevels[item.Key]);
                }
            }
        }
        
        private void CloseOnClick(UnityEngine.GameObject go)
        {
            this.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += this.UpdatePosInfoHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= this.UpdatePosInfoHandle;
        }

        private void UpdatePosInfoHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_POS_INFO == type)
            {
                this.UpdateInfo();
            }
        }

        private void DismissOnClick(UnityEngine.GameObject go)
        {
            this.Dismiss();
        }

        private void LiaotianOnClick(UnityEngine.GameObject go)
        {
            Singleton<OtherInfoView>.Instance.OpenView(member.id);
        }

        private void KickOutOnClick(UnityEngine.GameObject go)
        {
        }

        private void Assign(byte pos)
        {
            this.CloseView();
            // Operation 1 carries the target position; Dismiss sends 2 and KickOut sends 3, both
            // with position 0.
            Singleton<GuildMode>.Instance.ManageGuild(1, member.id, pos);
        }

        private void Dismiss()
        {
            this.CloseView();
            Singleton<GuildMode>.Instance.ManageGuild(2, member.id, 0);
        }

        private void KickOut()
        {
            Singleton<GuildMode>.Instance.ManageGuild(3, member.id, 0);
        }

        public void ShowWindow(PCustomDataType.PGuildMember member)
        {
            // The member is stored before OpenView so that the UpdateInfo call in
            // HandleAfterOpenView reads this member.
            this.member = member;
            OpenView();
        }
    }
}
