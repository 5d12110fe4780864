/*
 * Shows one giftable wing at a time. On open it asks WingMode for the first wing whose send state
 * is not 3 and loads that wing's SysWingSendVo config. OnUpdateWing turns the wing's state into a
 * status, rebuilds a 3D preview of the player wearing the wing, fills the reward slot and sets the
 * button by config id. The button either claims through WingControl or routes the player to the
 * wing panel or, after a confirm, to the pay page. WingMode events refresh or close the panel, and
 * the preview is disposed whenever the view closes or is cleared.
 */
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.data;
using com.game.utils;
using Com.Game.Utils;
using com.game.vo;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Tips;
using com.game.module.Mall;
using com.game.module.SystemData;


namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingGetView : BaseView<WingGetView>
    {
        private UILabel txtDesc;
        private Button btnGet;
        private UILabel tips;
        private UILabel title;

        private ItemContainer reward;
        private SpinWithMouse modelSpin;

        private RoleDisplay RoleModel;
        private GameObject modelContainer;

        /// <summary>
        /// Config row of the wing on display. It is replaced whenever a wing is picked again and is
        /// null when the lookup found no row.
        /// </summary>
        public SysWingSendVo wingSendVO;


        public override string url
        {
            get { return "UI/Role/WingGetView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Binds the child widgets by name. The close button goes through CloseView so the preview
        /// model is disposed as well.
        /// </summary>
        protected override void Init()
        {
            txtDesc = FindInChild<UILabel>("desc");
            title = FindInChild<UILabel>("title");
            tips = FindInChild<UILabel>("tips");

            GameObject constContainer = FindChild("reward");
            reward = NGUITools.AddMissingComponent<ItemContainer>(constContainer).initContainer();
            modelSpin = FindInChild<SpinWithMouse>("roleBg");

            modelContainer = FindChild("modelContainer");
            btnGet = FindInChild<Button>("btn_equip");
            btnGet.onClick = onBtnGetClick;
            Button btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject go)
            {
                CloseView();
            };
        }



        /// <summary>
        /// The wing is picked again on every open. getCanGetWingID may return -1, and the result is
        /// cast to uint for the lookup; when that lookup yields null, OnUpdateWing disables the
        /// button.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            int canGetId = Singleton<WingMode>.Instance.getCanGetWingID();
            wingSendVO = BaseDataMgr.instance.GetDataById<SysWingSendVo>((uint)canGetId);
            OnUpdateWing();
        }

        /// <summary>
        /// Needs wingSendVO set beforehand. With no config it only disables the button and leaves
        /// the rest of the panel as it was.
        /// </summary>
        private void OnUpdateWing()
        {
            if (wingSendVO != null)
            {
                bool canGet = Singleton<WingMode>.Instance.CheckSendWingCanGet(wingSendVO.id);
                if (canGet)
                {
                    _status = WingGetStatus.canGet;
                }
                else
                {
                    _status = WingGetStatus.canotGet;
                }
            }
            else
            {
                _status = WingGetStatus.canotGet;
                btnGet.isEnabled = false;
                return;
            }

            // The model is rebuilt on every refresh, so an UPDATE_CODE_1 event also reloads the
            // preview.
            loadRoleMode();

            // The reward string is read as [goods type id, count]. An equipment reward turns off
            // the container's own tips and instead gets a press handler that shows an equipment
            // tip.
            int[] rewardArr = StringUtils.GetStringToInt(wingSendVO.reward);
            uint typeId = (uint)rewardArr[0];
            uint rewardCount = (uint)rewardArr[1];
            bool isEquip = GoodsConst.IsEquip(typeId);
            reward.setTipsActive(!isEquip);
            reward.setGoods(typeId, 0, true);
            reward.setItemCount((uint)rewardCount, true, false);
            reward.updateGoodsSprite();
            if (isEquip)
            {
                reward.onPress = onWingIconPress;
            }
            title.text = wingSendVO.title;
            tips.text = wingSendVO.reward_explain;
            txtDesc.text = wingSendVO.receive_explain;
            NGUITools.SetActive(txtDesc, true);
            // Config ids 2 and 3 keep the button clickable in both states so onBtnGetClick can
            // route the unclaimable case. For id 2 a claimable wing also hides the description.
            if (wingSendVO.id == 2)
            {
                btnGet.isEnabled = true;
                if (_status == WingGetStatus.canGet)
                {

                    NGUITools.SetActive(txtDesc, false);
                    btnGet.label.text = LanguageManager.GetWord("WingGetView_400");
                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("WingGetView_600");
                }
            }
            else if (wingSendVO.id == 3)
            {
                btnGet.isEnabled = true;
                if (_status == WingGetStatus.canGet)
                {
                    btnGet.label.text = LanguageManager.GetWord("WingGetView_700");
                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("WingGetView_800");
                }

            }
            else
            {
                btnGet.isEnabled = _status == WingGetStatus.canGet;
                btnGet.label.text = LanguageManager.GetWord("WingGetView_900");
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;

        }


        /// <summary>
        /// UPDATE_CODE_1 only refreshes the current wing. UPDATE_CODE_7 picks again from the new
        /// send states and closes the panel when no wing is left.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<WingMode>.Instance.UPDATE_CODE_1)
            {
                OnUpdateWing();
            }
            else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_7)
            {
                int can_getWingId = Singleton<WingMode>.Instance.getCanGetWingID();
                if (can_getWingId == -1)
                {
                    CloseView();
                }
                else
                {
                    wingSendVO = BaseDataMgr.instance.GetDataById<SysWingSendVo>((uint)can_getWingId);
                    OnUpdateWing();
                }
            }
        }

        public enum WingGetStatus
        {
            canotGet,
            canGet,
            hadGet,
        }


        /// <summary>
        /// Set by OnUpdateWing from WingMode's send state; onBtnGetClick branches on it.
        /// </summary>
        private WingGetStatus _status;
        //翅膀图标按下
        private void onWingIconPress(GameObject go, bool state)
        {
            // A press opens the tip for a level-0 wing built from the reward's type id; the
            // release closes it.
            if (state)
            {
                int[] reward_arr = StringUtils.GetStringToInt(wingSendVO.reward);
                uint typeId = (uint)reward_arr[0];
                PGoods goods = Singleton<WingMode>.Instance.CreateSimpleWing(typeId);
                Singleton<EquipmentTipsView>.Instance.openViewByGoodsId(goods, PopupRule.ItemIcon, 0, 0);
            }
            else
            {
                Singleton<EquipmentTipsView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// A claimable wing is requested from the server with its config id. The panel updates
        /// later through WingMode events, not in this method.
        /// </summary>
        private void onBtnGetClick(GameObject go)
        {
            if (_status == WingGetStatus.hadGet)
            {
                return;
            }
            if (_status == WingGetStatus.canGet)
            {
                Singleton<WingControl>.Instance.request1(wingSendVO.id);
            }
            else
            {
                // Unclaimable id 3 opens the role panel's wing page and closes this one. Any other
                // id asks for confirmation before going to the pay page.
                if (wingSendVO.id == 3)
                {
                    Singleton<RoleView>.Instance.OpenWing();
                    CloseView();
                    return;
                }
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("WingGetView_300"), "OK_CANCEL",
                    delegate () { gotoPay(); });
            }
        }

        /// <summary>
        /// Closes first so the preview model is disposed before the mall opens.
        /// </summary>
        private void gotoPay()
        {
            CloseView();
            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
        }

        /// <summary>
        /// Disposes any previous preview before creating a new one, so only one RoleDisplay is
        /// held. The model wears the player's job, weapon and fashion with this config's wing_id.
        /// Config id 3 shows the wing at star 10; all others show it at star 0.
        /// </summary>
        private void loadRoleMode()
        {
            byte star = 0;
            if (RoleModel != null)
            {
                RoleModel.Dispose();
            }
            RoleModel = new RoleDisplay();
            if (wingSendVO.id == 3)
            {
                star = 10;
            }
            RoleModel.CreateRole((byte)MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, (uint)wingSendVO.wing_id,
     star, LoadRoleCallBack);
        }



        /// <summary>
        /// Runs when loading finishes, possibly after the view is gone. The gameObject null check
        /// keeps it from touching destroyed widgets.
        /// </summary>
        private void LoadRoleCallBack(GameObject go)
        {
            if (gameObject == null)
            {
                return;
            }
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;
            SetModel();
        }

        /// <summary>
        /// Places the model at the origin of modelContainer, turns it 180 degrees about the
        /// vertical axis, moves it to the Mode layer, starts the idel action and switches off the
        /// cloth's box collider.
        /// </summary>
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// 切换翅膀 
        /// </summary>
        public void ChangeWing(uint wingId, byte star = 0)
        {
            // Ignored when no model is loaded.
            if (RoleModel != null)
            {
                RoleModel.ChangeWing(wingId, star);
            }

        }

        /// <summary>
        /// Clears the field after disposing, so a second call does nothing.
        /// </summary>
        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        /// <summary>
        /// Both CloseView and Clear dispose the model before the base class runs.
        /// </summary>
        public override void CloseView()
        {
            destoryModel();
            base.CloseView();
        }

        public override void Clear()
        {
            destoryModel();
            base.Clear();
        }

    }
}
