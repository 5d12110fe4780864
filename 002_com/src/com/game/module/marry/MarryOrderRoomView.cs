/*
 * Lets the player pick and book a wedding room. Init wires the buttons, shows two goods items,
 * hides the book button and asks MarryControl for room info. The reply reaches DataUpdated through
 * MarryMode's UPDATE_ORDERROOM, which creates or reuses one toggle row per room, picks a default
 * selection and decides whether booking is allowed. The choice is kept in selectId, set from the
 * toggles and read by OnOrder when the player confirms.
 */
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.module.Mall;
using System;
using UnityEngine;
using com.game.manager;
using com.game.consts;
using com.game.vo;

namespace com.game.module.marry
{
    public class MarryOrderRoomView : BaseView<MarryOrderRoomView>
    {
        private UIGrid grid;
        private Button btnOk;
        private GameObject none;
        /// <summary>
        /// roomId of the selected row; 0 means nothing chosen yet, which lets DataUpdated pick the
        /// first free room.
        /// </summary>
        private ushort selectId;

        /// <summary>
        /// url
        /// </summary>
        public override string url
        {
            get
            {
                return "UI/Marry/MarryOrderRoom.assetbundle";
            }
        }

        /// <summary>
        /// layerType
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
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
                return 111;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };

            grid = FindInChild<UIGrid>("timeList");
            SetItem("item0", 610228u);
            SetItem("item1", 610225u);

            FindInChild<Button>("btn_go").onClick = delegate(GameObject obj)
            {
                Singleton<MallShopView>.Instance.OpenLimitView(2);
            };

            btnOk = FindInChild<Button>("btn_ok");
            btnOk.onClick = OnOrder;
            // Stays hidden until DataUpdated finds a free room or the player's own room and the
            // other booking conditions hold.
            btnOk.SetActive(false);
            none = FindChild("none");

            Singleton<MarryControl>.Instance.GetRoomInfo();
        }

        private void OnOrder(GameObject obj)
        {
            // Only a room in state 0 can be booked; any other state, or a selectId missing from
            // the list, does nothing.
            PCustomDataType.PMarryRoom mr = null;
            foreach (PCustomDataType.PMarryRoom item in Singleton<MarryMode>.Instance.MarryRoomList)
            {
                if (item.roomId == selectId)
                {
                    mr = item;
                    break;
                }
            }

            if (mr != null && mr.state == 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryOrderRoomView_100"), string.Format("[FED600]{0}[-]", LanguageManager.GetWord("MarryOrderRoomView_200")), string.Format("[03cc04]{0}[-]", extoTime(mr.time))), "OK_CANCEL",
                    delegate
                    {
                        // The delegate reads selectId when the player confirms, not when the alert
                        // opened.
                        Singleton<MarryControl>.Instance.OrderRoom(selectId);
                    }, NGUIText.Alignment.Automatic);
            }
        }

        private void SetItem(string path, uint goodsId)
        {
            // AddMissingComponent reuses an existing ItemContainer, so calling SetItem again does
            // not stack components.
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild(path)).initContainer();
            ic.setGoods(goodsId, 0);
            ic.updateGoodsSprite();
            UILabel tf = NGUITools.FindInChild<UILabel>(ic.gameObject, "name");
            string name = null;
            Color color;
            GoodsConst.GetNameColor(goodsId, out name, out color);
            tf.text = name;
            tf.color = color;
        }

        public override void RegisterUpdateHandler()
        {
            // Removing with a new delegate instance works because delegates with the same target
            // and method compare equal.
            Singleton<MarryMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == MarryMode.UPDATE_ORDERROOM && Singleton<MarryMode>.Instance.MarryRoomList != null)
            {
                bool b = true;
                GameObject obj = null;
                foreach (PCustomDataType.PMarryRoom mr in Singleton<MarryMode>.Instance.MarryRoomList)
                {
                    // The player's own room is rewritten to state 8 in the shared list, which
                    // SetRoom labels differently and which keeps it unselectable on later redraws.
                    if (mr.roomId == Singleton<MarryMode>.Instance.MyRoomId)
                    {
                        mr.state = 8;
                        b = false;
                    }
                    else if (mr.state == 0)
                    {
                        b = false;
                        // The first free room in list order becomes the default; MarryMode keeps
                        // the list sorted by roomId, so this is the lowest free id.
                        if (selectId == 0)
                        {
                            selectId = mr.roomId;
                        }
                    }
                    // Rows are renamed to their roomId, so a later update finds and reuses them; a
                    // missing row takes the template named 0 on first use and is otherwise cloned
                    // from the last row handled.
                    GameObject temp = NGUITools.FindChild(grid.gameObject, mr.roomId.ToString());
                    if (temp == null)
                    {
                        if (obj == null)
                        {
                            obj = NGUITools.FindChild(grid.gameObject, "0");
                            temp = obj;
                        }
                        else
                        {
                            temp = NGUITools.AddChild(grid.gameObject, obj);
                        }
                    }
                    else
                    {
                        obj = temp;
                    }
                    SetRoom(temp, mr);
                }

                grid.Reposition();
                // b stays true only when no room is free and none belongs to the player; booking
                // also needs no booked room and a non-zero loveId.
                btnOk.SetActive(!b && Singleton<MarryMode>.Instance.MyRoomId == 0 && MeVo.instance.loveId != 0);
                none.SetActive(b);
            }
        }

        private void OnRoomSelect(bool state)
        {
            if (state)
            {
                // SetRoom named each toggle after its roomId, so parsing the name gives the id.
                selectId = ushort.Parse(UIToggle.current.name);
            }
        }

        private void SetRoom(GameObject obj, PCustomDataType.PMarryRoom mr)
        {
            obj.SetActive(true);
            obj.name = mr.roomId.ToString();
            UIToggle ut = obj.GetComponent<UIToggle>();
            ut.onStateChange = OnRoomSelect;
            // Only free rooms are clickable, and none at all once the player has a room; MyRoomId
            // <= 0 on a ushort means exactly 0.
            ut.enabled = mr.state == 0 && Singleton<MarryMode>.Instance.MyRoomId <= 0;
            if (mr.roomId == selectId)
            {
                ut.value = true;
            }
            // The gou mark shows on selectable rows and on the player's own room.
            NGUITools.FindChild(obj, "gou").SetActive((ut.enabled && Singleton<MarryMode>.Instance.MyRoomId <= 0) || mr.roomId == Singleton<MarryMode>.Instance.MyRoomId);

            string str = string.Empty;
            // State 0 is green and bookable, 8 is the own room without colour, 1 is red, and
            // anything else is grey, each with its own localized suffix.
            if (mr.state == 0)
            {
                str = "[03cc04]" + extoTime(mr.time) +LanguageManager.GetWord("MarryOrderRoomView_300");
            }
            else if (mr.state == 8)
            {
                str = extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_400");
            }
            else if (mr.state == 1)
            {
                str = "[db0d0d]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_500");
            }
            else
            {
                str = "[a3a3a3]" + extoTime(mr.time) + LanguageManager.GetWord("MarryOrderRoomView_600");
            }
            NGUITools.FindInChild<UILabel>(obj, "time").text = str;
        }

        private string extoTime(UInt16 time)
        {
            // Minutes to zero-padded HH:MM; e.g. 615 becomes 10:15 and 65 becomes 01:05.
            return string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        }
    }
}
