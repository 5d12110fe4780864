/*
 * Shows the invitation-code screen: the player's own code, a field for entering an inviter's code,
 * the rewards for doing so, and two invitation targets whose rewards can be claimed. Init finds
 * the nodes, wires the buttons and fills both parts from ActivityMode. After that, ActivityMode's
 * dataUpdated event refreshes them, with code 14 for the code info and 15 for the targets.
 * Entering a code and claiming a reward only call ActivityMode, and the screen changes once the
 * server's answer updates it.
 */
using UnityEngine;

using com.game.module.test;
using Random = UnityEngine.Random;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using PCustomDataType;
using com.game.consts;
using Proto;

namespace Com.Game.Module.Activity
{
    class ActivityInvitationCodeView : SimpleView
    {
        GameObject unfinished;
        GameObject complete;
        UIInput input;
        UILabel labName;
        UILabel code;
        Button btnCopy;

        UIWidgetContainer facebook;
        UIWidgetContainer line;

        GameObject shareTip;

        protected override void Init()
        {
            unfinished = FindChild("unfinished");
            complete = FindChild("complete");

            shareTip = FindChild("labs/l4");
            code = FindInChild<UILabel>("code");
            input = FindInChild<UIInput>("input");
            labName = FindInChild<UILabel>("name");
            FindInChild<Button>("input/btnOk").onClick = OnInputOk;
            facebook = FindInChild<UIWidgetContainer>("facebook");
            facebook.onClick = ActivityView.fbshareOnClick;
            line = FindInChild<UIWidgetContainer>("line");
            line.onClick = ActivityView.lineShareOnClick;
            line.SetActive(false);


            btnCopy = FindInChild<Button>("btnCopy");
            btnCopy.onClick = OnCopy;

            UILabel fx = FindInChild<UILabel>("labfx");

            // When GameConst.IsIdPlayTw() is false, the copy button replaces the Facebook share
            // and its hint labels. The line share node stays hidden on both paths.
            if (!GameConst.IsIdPlayTw())
            {
                btnCopy.SetActive(true);
                facebook.SetActive(false);
                line.SetActive(false);
                NGUITools.SetActive(fx, false);
                shareTip.SetActive(false);
            }
            else
            {
                btnCopy.SetActive(false);
                facebook.SetActive(true);
                NGUITools.SetActive(fx, true);
                shareTip.SetActive(true);
            }
            // Both fills return early when ActivityMode has no data yet, and dataUpdated fills
            // them in once the data arrives.
            initCodeData();

            initTargetsData();
        }

		void OnCopy(GameObject obj)
		{
			MessageManager.Show(LanguageManager.GetWord("ActivityInvitationCodeView_100"));
			CopyText(Singleton<ActivityMode>.Instance.ICode.myCode);
		}

        /// <summary>
        /// OnRegiest and OnRemove add and remove the same handler, so updates stop reaching a
        /// removed view.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<ActivityMode>.Instance.dataUpdated += dataUpdated;
        }

        protected override void OnRemove()
        {
            Singleton<ActivityMode>.Instance.dataUpdated -= dataUpdated;
        }

        void dataUpdated(object sender, int code)
        {
            if (code == 14)
            {
                initCodeData();
            }
            else if (code == 15)
            {
                initTargetsData();
            }
        }

        void OnInputOk(GameObject obj)
        {
            Singleton<ActivityMode>.Instance.SetInviteCode(input.value);
        }

        void initCodeData()
        {
            if (Singleton<ActivityMode>.Instance.ICode == null)
                return;
            InviteCodeInfoMsg_89_1 msg = Singleton<ActivityMode>.Instance.ICode;


            // With friendId 0, the unfinished part and the input are shown. Any other value shows
            // the complete part and the friend's name instead.
            unfinished.SetActive(msg.friendId == 0);
            input.gameObject.SetActive(unfinished.activeSelf);
            complete.SetActive(!unfinished.activeSelf);
            NGUITools.SetActive(labName, !unfinished.activeSelf);
            labName.text = msg.friendName;
            code.text = msg.myCode;

            // There are exactly three slots, item0 to item2. Rewards past the third are not shown,
            // and unused slots are hidden.
            for (int i = 0; i < 3; i++)
            {
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item" + i)).initContainer();
                if (i < msg.reward.Count)
                {
                    container.SetActive(true);
                    container.setGoods(msg.reward[i].key, 0, true);
                    container.setItemCount(msg.reward[i].val, true);
                    container.updateGoodsSprite();
                }
                else
                {
                    container.SetActive(false);
                }
            }
        }

        void initTargetsData()
        {
            // At least two targets are required, and only the first two are drawn. With fewer, the
            // current target display is left as it is.
            if (Singleton<ActivityMode>.Instance.CodeTargets == null || Singleton<ActivityMode>.Instance.CodeTargets.Count < 2)
                return;


            for (int i = 0; i < 2; i++)
            {
                PCustomDataType.PInviteCodeTarget target = Singleton<ActivityMode>.Instance.CodeTargets[i];

                uint id = target.targetId;

                SysInviteCodeReward data = BaseDataMgr.instance.GetDataById<SysInviteCodeReward>(id);

                // Node names come from the reward's type, so a target of type 1 uses tg1 and
                // complete1.
                GameObject item = FindChild("tg" + data.type);
                GameObject complete = FindChild("complete" + data.type);

                // State 2 shows the complete node. State 1 enables the claim button and colours
                // the count green. Any other state shows the count in red with the button
                // disabled.
                item.SetActive(target.state != 2);
                complete.SetActive(target.state == 2);

                if (item.activeSelf)
                {
                    UILabel label = NGUITools.FindInChild<UILabel>(item, "count");
                    // For example, n 3 and sum 5 give "(3/5)".
                    label.text = string.Format("({0}/{1})", target.n, target.sum);

                    label.color = target.state == 1 ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;

                    UILabel pinglunLabel = NGUITools.FindInChild<UILabel>(item, "count/l2");
                    // The type 1 text fills in two condition values; other types fill in one.
                    if (data.type == 1)
                    {
                        pinglunLabel.text = string.Format(LanguageManager.GetWord("ActivityInvitationCodeView_200"), data.condition[0], data.condition[1]);
                    }
                    else
                    {
                        pinglunLabel.text = string.Format(LanguageManager.GetWord("ActivityInvitationCodeView_300"), data.condition[0]);
                    }


                    Button btn = NGUITools.FindInChild<Button>(item, "btnGet");
                    btn.isEnabled = target.state == 1;

                    // id is declared inside the loop, so each button's delegate keeps its own
                    // target id.
                    btn.onClick = delegate (GameObject o)
                    {
                        OnGet(id);
                    };

                    // Each target has two reward slots, and each reward row holds the goods id at
                    // [0] and the count at [1].
                    for (int j = 0; j < 2; j++)
                    {
                        ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item" + j)).initContainer();

                        if (j < data.reward.Length)
                        {
                            container.SetActive(true);
                            container.setGoods(data.reward[j][0], 0, true);
                            container.setItemCount(data.reward[j][1], true);
                            container.updateGoodsSprite();
                        }
                        else
                        {
                            container.SetActive(false);
                        }
                    }


                }
            }
        }

        void OnGet(uint tagId)
        {
            Singleton<ActivityMode>.Instance.GetInviteCodeReward(tagId);
        }

        void CopyText(string text)
        {
            // TextEditor serves only as a route to the system clipboard: the text is placed in it,
            // the editor is focused, and Copy copies the text out.
            TextEditor e = new TextEditor();
            e.content = new GUIContent(text);
            e.OnFocus();
            e.Copy();
        }
    }
}
