/*
 * Shows the King War top-three screen, in which three slots each show a character model, a name
 * and a fight value. In rank mode the slots also show flower counts and a send-flowers or
 * ask-for-help button; in finals mode they show title badges instead. OpenView stores the mode
 * before opening, and the open handler clears the slots and sends request17 or request20.
 * Data-update codes 17 and 20 from KingWarMode refill the slots from CheerInfo or FinalsTop3Info,
 * and code 18 refreshes only the flower text. Each slot owns the RoleDisplay at index rank - 1 of
 * roleModelArray, and every model is disposed on close.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Flower;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.hud;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// 王者战-前3界面
    /// </summary>
    class KingWarTop3View : BaseView<KingWarTop3View>
    {
        /// <summary>
        /// 界面描述
        /// </summary>
        UILabel txtDesc;
        /// <summary>
        /// Parent列表
        /// </summary>
        List<Transform> parentList;
        /// <summary>
        /// 角色列表
        /// </summary>
        RoleDisplay[] roleModelArray;
        /// <summary>
        /// Chooses the mode: rank reads CheerInfo and enables the buttons, while finals reads
        /// FinalsTop3Info, lowers the models and adds titles.
        /// </summary>
        KingWarTop3Type type;

        public override string url
        {
            get
            {
                return "UI/KingWar/KingWarTop3View.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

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

        protected override void Init()
        {
            // The close button closes the view; the view is destroyed on close because isDestroy
            // returns true.
            FindInChild<Button>("btn_close").onClick = (UIWidgetContainer.VoidDelegate)delegate { CloseView(); };
            this.txtDesc = FindInChild<UILabel>("label");
            // Holds one model per slot, indexed by rank - 1, so rank 1 uses index 0 and rank 3
            // uses index 2.
            this.roleModelArray = new RoleDisplay[3];
            this.parentList = new List<Transform>();
            // The slot objects are named "1" to "3". onCheerClick parses the button's parent name
            // as the slot number, so these names must stay numeric.
            Transform p1 = FindChild("top3/1").GetComponent<Transform>();
            Transform p2 = FindChild("top3/2").GetComponent<Transform>();
            Transform p3 = FindChild("top3/3").GetComponent<Transform>();
            this.parentList.Add(p1);
            this.parentList.Add(p2);
            this.parentList.Add(p3);
        }

        protected override void HandleAfterOpenView()
        {
            // SetModeVisible does nothing unless the view counts as opened, so it is called here
            // after opening rather than in Init.
            this.SetModeVisible(true);
            bool isFinals = this.type == KingWarTop3Type.finals;
            for (int i = 1; i <= 3; i++)
            {
                Transform modeContainer = this.FindChild("top3/" + i + "/modeContainer").transform;
                // Finals mode places the background and model container at y -180, and rank mode
                // places them at -86.
                Vector3 pos = new Vector3(0, isFinals ? -180 : -86, 0);
                this.FindChild("top3/" + i + "/role_bg").transform.localPosition = pos;
                modeContainer.localPosition = pos;
                // Passing null clears the name, fight value and description and hides the button
                // until the requested data arrives; because of the early return, rank does not
                // matter here.
                showRole1(this.parentList[i - 1].gameObject, null);
            }
            // Finals mode shows no description; rank mode shows the double-charm flower hint.
            this.txtDesc.text = isFinals ? string.Empty : "向本服决战选手送花可收获双倍魅力！";
            if (!isFinals)
            {
                Singleton<KingWarControl>.Instance.request17();
            }
            else
            {
                Singleton<KingWarControl>.Instance.request20();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Disposes every slot model and nulls the entry, so a later showRole never disposes
            // the same model twice.
            for (int i = 0; i < this.roleModelArray.Length; i++)
            {
                if (this.roleModelArray[i] != null)
                {
                    this.roleModelArray[i].Dispose();
                    this.roleModelArray[i] = null;
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Ignores updates raised by any sender other than the KingWarMode singleton.
            if (Singleton<KingWarMode>.Instance == sender)
            {
                switch (code)
                {
                    //4强决战-前3战士
                    case 17:
                        this.ShowView();
                        break;
                    //送花结果
                    case 18:
                        // Flower results change only the description text, and only in rank mode;
                        // list entry i maps to slot i, and extra entries are ignored.
                        if (this.type == KingWarTop3Type.rank)
                        {
                            var list = Singleton<KingWarMode>.Instance.CheerInfo.list;
                            for (int i = 0; i < list.Count && i < this.parentList.Count; i++)
                            {
                                this.showCheerDesc(this.parentList[i].gameObject, list[i]);
                            }
                        }
                        break;
                    //决战冠军
                    case 20:
                        this.ShowView();
                        break;
                }
            }
        }

        public void OpenView(KingWarTop3Type _type)
        {
            // The mode is stored before base.OpenView, so the open handlers read the new mode and
            // not the previous one.
            this.type = _type;
            base.OpenView();
        }

        private void ShowView()
        {
            //更新数据
            if (this.type == KingWarTop3Type.rank)
            {
                var list = Singleton<KingWarMode>.Instance.CheerInfo.list;
                // Slots past the end of the list are cleared; slot i gets rank i + 1, which also
                // selects its entry in roleModelArray.
                for (int i = 0; i < this.parentList.Count; i++)
                {
                    if (i < list.Count)
                    {
                        this.showRole1(this.parentList[i].gameObject, list[i], (byte)(i + 1));
                    }
                    else
                    {
                        this.showRole1(this.parentList[i].gameObject, null);
                    }
                }
            }
            else
            {
                var list = Singleton<KingWarMode>.Instance.FinalsTop3Info.list;
                for (int i = 0; i < this.parentList.Count; i++)
                {
                    if (i < list.Count)
                    {
                        this.showRole2(this.parentList[i].gameObject, list[i], (byte)(i + 1));
                    }
                    else
                    {
                        this.showRole2(this.parentList[i].gameObject, null);
                    }
                }
            }
        }

        /// <summary>
        /// 4强前3数据
        /// </summary>
        private void showRole1(GameObject parent, PCustomDataType.PKwFinalActor data, byte rank = 1)
        {
            if (data == null)
            {
                this.showRole(parent, null, false, rank);
            }
            else
            {
                // Only the role part of the entry feeds the model and labels.
                this.showRole(parent, data.role, false, rank);
            }
            // Must run after showRole, because showRole clears the description text first.
            this.showCheerDesc(parent, data);
        }

        /// <summary>
        /// 送花数据
        /// </summary>
        private void showCheerDesc(GameObject parent, PCustomDataType.PKwFinalActor data)
        {
            if (data != null)
            {
                UILabel desc = NGUITools.FindInChild<UILabel>(parent, "desc");
                // hurtAdd is divided by 10000, so 2500 is shown as 0.25; the flower count and this
                // value fill the localized format string.
                desc.text = string.Format(LanguageManager.GetWord("KingWarTop3View_100"), data.flower, data.hurtAdd / 10000f);
            }
        }

        /// <summary>
        /// 决战前3数据
        /// </summary>
        private void showRole2(GameObject parent, PCustomDataType.PKwWinner data, byte rank = 1)
        {
            if (data == null)
            {
                this.showRole(parent, null, true, rank);
            }
            else
            {
                this.showRole(parent, data.role, true, rank);
            }
        }

        /// <summary>
        /// 显示形象
        /// </summary>
        private void showRole(GameObject parent, PCustomDataType.PKwFinalRole data = null, bool isFinals = false, byte rank = 1)
        {
            UILabel name = NGUITools.FindInChild<UILabel>(parent, "top/name");
            UILabel fightValue = NGUITools.FindInChild<UILabel>(parent, "top/fightValue");
            UILabel desc = NGUITools.FindInChild<UILabel>(parent, "desc");
            GameObject title = NGUITools.FindChild(parent, "title");
            GameObject modeParent = NGUITools.FindChild(parent, "modeContainer");
            Button btn = NGUITools.FindInChild<Button>(parent, "btn");

            // The description is cleared on every call, including calls with null data.
            desc.text = string.Empty;
            // With no data the slot keeps its title and any existing model, but it loses its
            // labels and its button.
            if (data == null)
            {
                name.text = string.Empty;
                fightValue.text = string.Empty;
                btn.SetActive(false);
                return;
            }

            name.text = data.name;
            fightValue.text = LanguageManager.GetWord("KingWarTop3View_200") + data.fight.ToString();
            // The button appears only outside finals mode. Its label depends on whether the slot
            // shows the local player (MeVo id) or another player.
            btn.SetActive(!isFinals);
            if (btn.gameObject.activeSelf)
            {
                if (data.id == MeVo.instance.Id)
                {
                    btn.label.text = LanguageManager.GetWord("KingWarTop3View_300");
                }
                else
                {
                    btn.label.text = LanguageManager.GetWord("KingWarTop3View_400");
                }
            }
            if (isFinals)
            {
                btn.onClick = null;
            }
            else
            {
                // A click on your own slot asks for help in chat; a click on another player's slot
                // opens the flower dialog.
                if (data.id == MeVo.instance.Id)
                {
                    btn.onClick = onHelpClick;
                }
                else
                {
                    btn.onClick = onCheerClick;
                }
            }
            if (isFinals)
            {
                // The title id is 20501 + rank - 1: rank 1 gives 20501, and rank 3 gives 20503.
                SysTitleVo sysTitleVo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)(20501 + rank - 1));
                // Removes earlier title objects, looping from the last child down, before the
                // fresh title UI is added.
                for (int c = title.transform.childCount - 1; c >= 0; c--)
                {
                    UnityEngine.Object.Destroy(title.transform.GetChild(c).gameObject);
                }
                GameObject titleTemp = HudView.Instance.AddTitleUI(title);
                titleTemp.transform.localPosition = new Vector3(0, 0, 0);
                global::com.u3d.bases.display.character.PlayerDisplay.SetTitleInfo(titleTemp, (uint)sysTitleVo.id, 0);
            }

            // Disposes any model already in this slot before it is replaced.
            if (this.roleModelArray[rank - 1] != null)
            {
                this.roleModelArray[rank - 1].Dispose();
            }
            RoleDisplay RoleModel = new RoleDisplay();
            this.roleModelArray[rank - 1] = RoleModel;
            // Model creation reports back through a callback. The callback applies its changes
            // only if this slot still holds the same RoleDisplay and both GoBase and GoCloth
            // exist. A model that was replaced by a later call, or nulled on close, is left alone.
            RoleModel.CreateRole(data.job, data.weaponId, data.weaponStar, data.fashionId, data.fashionStar, data.wing, data.wingAwakeLevel, go =>
            {
                if (this.roleModelArray[rank - 1] == RoleModel && RoleModel.GoBase != null && RoleModel.GoCloth != null)
                {
                    // Scales the model to 80 percent, parents it to the slot container at the
                    // origin, and turns it 180 degrees around the vertical axis.
                    RoleModel.GoBase.transform.localScale *= 0.8f;
                    RoleModel.GoBase.transform.parent = modeParent.transform;
                    NGUITools.SetActive(RoleModel.GoBase, true);
                    RoleModel.GoBase.transform.localPosition = Vector3.zero;
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                    RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1);
                    // Turns off the model's collider.
                    RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                }
            });
        }

        private void onHelpClick(GameObject go)
        {
            // Sets chat send type 1, sends the localized help message with no extra data, and then
            // shows a normal prompt.
            Singleton<ChatView>.Instance.sendMessage.sendChatType = 1;
            Singleton<ChatView>.Instance.DoSend(LanguageManager.GetWord("KingWarTop3View_500"), null, 0);
            MessageManager.Show(LanguageManager.GetWord("KingWarTop3View_600"), MessageManager.ShowType.NORMAL);
        }

        private void onCheerClick(GameObject go)
        {
            // The slot number comes from the button's parent name; for example "2" gives index 1,
            // which is the second entry of the current mode's list.
            int index = int.Parse(go.transform.parent.name) - 1;
            ulong id = 0;
            if (this.type == KingWarTop3Type.rank)
            {
                var list = Singleton<KingWarMode>.Instance.CheerInfo.list;
                if (index < list.Count)
                {
                    id = list[index].role.id;
                }
            }
            else
            {
                var list = Singleton<KingWarMode>.Instance.FinalsTop3Info.list;
                if (index < list.Count)
                {
                    id = list[index].role.id;
                }
            }
            // An id of 0 means that no entry exists for that slot, so no flower dialog opens.
            if (id != 0)
            {
                Singleton<FlowerView>.Instance.OpenView(id);
            }
        }

        public void SetModeVisible(bool boo)
        {
            // Returns without change when the view object is missing or not yet opened.
            if (this.gameObject == null || IsOpened == false)
            {
                return;
            }

            foreach (var pair in this.parentList)
            {
                // Shows or hides every slot's model container, leaving labels and buttons as they
                // are.
                NGUITools.FindChild(pair.gameObject, "modeContainer").SetActive(boo);
            }
        }
    }
}
