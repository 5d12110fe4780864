/*
 * Full-screen reveal of a newly obtained trump or of the first-pay weapon. OpenGetTrump stores the
 * trump id, plus the player's trump for its star count when given, and opens in TrumpAndPet mode;
 * OpenGodWeapon opens in GodWeapon mode. After opening, the trump path fills in name, description
 * and skill text and shows either a loaded pet model or an animated card icon. The weapon path
 * shows the player's role model holding the weapon. Models and effects load asynchronously, so
 * load callbacks check IsOpened; closing releases them, may open the new-items alert and runs the
 * caller's callback half a second later.
 */
using com.game.data;
using com.game.manager;
using Holoville.HOTween;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;
using com.game.vo;
using com.game.module.effect;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.Mall;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.module.test;

namespace com.game.module.GetTrumpEffectView
{
    public class CommonGetTreasureView : BaseView<CommonGetTreasureView>
    {
        public enum OpenType
        {
            TrumpAndPet,
            GodWeapon
        }
        /// <summary>
        /// Seconds taken by both the card's fly-in tween and its grow-in tween.
        /// </summary>
        const float iconEffectDuration = 0.25f;
        /// <summary>
        /// Persists between openings; each open method sets it before opening.
        /// </summary>
        OpenType openType = OpenType.TrumpAndPet;

        /// <summary>
        /// Optional; when null, star counts fall back to the table's born_star for trumpId.
        /// </summary>
        PCustomDataType.PTrump ptrump;
        uint trumpId;
        UILabel txtName;
        UILabel txtDesc;
        UILabel txtSkill;
        ItemContainer trumpItem;
        GameObject petGo;//宠物

        GameObject modelContainer;
        private EffectControler _effectTrumpControler;
        private EffectControler _effectBgControler;
        TrumpVo currentTrump;
        PetDisplay petDisplay;

        RoleDisplay RoleModel;
        

        public override string url
        {
            get { return "UI/CommonGetTreasure/CommonGetTreasureView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool IsFullUI
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool isShowTween
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            petGo = FindChild("info/pet");
            modelContainer = FindChild("info/pet/modelContainer");
            txtName = this.FindInChild<UILabel>("info/name");
            txtDesc = this.FindInChild<UILabel>("info/desc");
            txtSkill = this.FindInChild<UILabel>("info/skill");
            trumpItem = FindChild("info/trump").AddComponent<ItemContainer>().initContainer();
            // The root stays hidden until a display path turns it on.
            gameObject.SetActive(false);
            // The background effect is created asynchronously; if the view has already closed when
            // it arrives, it is cleared at once instead of kept.
            EffectMgr.Instance.CreateUIEffect("30038", gameObject.transform.position, null, true, (effectObj) =>
            {
                _effectBgControler = effectObj.GetComponent<EffectControler>();
                if (!IsOpened)
                {
                    _effectBgControler.Clear(true);
                    _effectBgControler = null;
                }
            });
        }

        public void OpenGodWeapon()
        {
            openType = OpenType.GodWeapon;
            // base.OpenView is called directly, so trumpId, ptrump and callBack keep whatever
            // values they had.
            base.OpenView();
        }

        System.Action callBack;
        public void OpenGetTrump(uint trumpId, System.Action _callBack = null)
        {
            this.openType = OpenType.TrumpAndPet;
            this.trumpId = trumpId;
            this.callBack = _callBack;
            OpenView();
        }
        public void OpenGetTrump(PCustomDataType.PTrump ptrump, System.Action _callBack = null)
        {
            this.openType = OpenType.TrumpAndPet;
            this.ptrump = ptrump;
            // Star counts are read from this object later, so it stays set until close.
            trumpId = this.ptrump.trumpId;
            this.callBack = _callBack;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            com.game.sound.SoundMgr.Instance.PlayUIAudio("3017", 0f, false);
            if (openType == OpenType.TrumpAndPet)
            {
                showTrumpInfo();
            }
            else if (openType == OpenType.GodWeapon)
            {
                showWeaponInfo();
            }
            // Turning the root off and on again makes its components run OnDisable and OnEnable on
            // every opening.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        private void showTrumpInfo()
        {
            SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
            txtName.text = sysTrump.name;
            txtDesc.text = sysTrump.desc;
            // The skill id is talent_skill plus born_star minus one; for example, talent 5000 at
            // born star 2 reads skill 5001. Its name is shown in green brackets, followed by its
            // description.
            SysSkillBaseVo skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)(sysTrump.talent_skill + sysTrump.born_star - 1));
            txtSkill.text = string.Format("[03cc04]{0}[-]", "【" + skill.name + "】") + skill.desc;
            // control chooses between a 3D pet model and a flat card icon, and only one of the two
            // children is active.
            if (sysTrump.control)
            {
                petGo.SetActive(true);
                trumpItem.gameObject.SetActive(false);
                showPet();
            }
            else
            {
                petGo.SetActive(false);
                trumpItem.gameObject.SetActive(true);
                showCardItem();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Only the trump object is dropped; trumpId is kept.
            ptrump = null;
            destroyModel();
            currentTrump = null;
            if (_effectBgControler != null)
            {
                _effectBgControler.Clear(true);
                _effectBgControler = null;
            }
            if (_effectTrumpControler != null)
            {
                _effectTrumpControler.Clear(true);
                _effectTrumpControler = null;
            }
            // This flag holds back the new-items alert until this reveal closes.
            if (Singleton<CommonNewItemsAlertView>.Instance.ShowAfterTrumpEffect)
            {
                Singleton<CommonNewItemsAlertView>.Instance.OpenView();
            }
            // The caller's callback runs 0.5 s after closing through vp_Timer, not during the
            // close itself.
            if (callBack != null)
            {
                System.Action cb = callBack;
                callBack = null;
                vp_Timer.In(0.5f, () =>
                {
                    cb();
                });
            }
        }

        void showPet()
        {
            // Uses the player's own star when a trump object was given, otherwise the table's born
            // star.
            int star = (int)(ptrump != null ? ptrump.star : (uint)BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId).born_star);
            for (int i = 1; i <= TrumpLogic.MaxStar; i++)
            {
                // Stars 1 to MaxStar are named children; with star 3 and MaxStar 5, stars 1–3 are
                // shown and 4–5 hidden.
                NGUITools.FindChild(petGo, "stars/" + i).SetActive(i <= star);
            }
            loadTrumpModel(trumpId);
        }

        private void loadTrumpModel(uint trumpId)
        {
            // Any model from an earlier opening is disposed before a new one is requested.
            destroyModel();
            trumpItem.SetActive(false);
            currentTrump = TrumpLogic.CreateTrumpVo(trumpId);
            // The model arrives later through onTrumpModelLoadBack.
            currentTrump.ModelLoadCallBack = onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(currentTrump);
        }

        private void onTrumpModelLoadBack(BaseDisplay go)
        {
            // If the view closed before loading finished, the new model is disposed instead of
            // attached.
            if (!IsOpened)
            {
                go.Dispose();
                return;
            }

            float scale = Com.Game.Module.Trump.TrumpView.ModelDisplayScale(((TrumpVo)go.GetVo()).trumpId);
            go.GoBase.transform.parent = modelContainer.transform;
            int offsetY = Com.Game.Module.Trump.TrumpView.ModelDisplayYOffset(trumpId);
            go.GoBase.transform.localPosition = new Vector3(0, offsetY, 0);
            Vector3 pos = go.GoBase.transform.localScale;
            // The uniform scale is the table's model_radio times the trump view's per-trump scale;
            // for example, 1.5 × 100 gives 150 on each axis.
            go.GoBase.transform.localScale = new Vector3(currentTrump.SysTrump.model_radio * scale, currentTrump.SysTrump.model_radio * scale, currentTrump.SysTrump.model_radio * scale);
            go.GoBase.transform.localRotation = Quaternion.Euler(go.GoBase.transform.localEulerAngles.x, currentTrump.SysTrump.show_angle, go.GoBase.transform.localEulerAngles.z);
            // NGUITools.SetLayer applies the TopUI layer to the model and all its children.
            NGUITools.SetLayer(go.GoBase, LayerMask.NameToLayer("TopUI"));

            // The root appears only now, once the model is in place.
            gameObject.SetActive(true);


            // Each display path assigns the mask's close handler as its last step.
            NGUITools.FindInChild<Button>(gameObject, "mask").onClick = (GameObject o) => { CloseView(); };
        }


        void ShowTrumpEffect()
        {
            if (trumpItem == null) return;
            Vector3 pos = trumpItem.gameObject.transform.position;
            EffectMgr.Instance.CreateUIEffect("30034", pos, null, true, TrumpEffectCreatedCallback);
        }

        void TrumpEffectCreatedCallback(GameObject effectObj)
        {
            _effectTrumpControler = effectObj.GetComponent<EffectControler>();
            Vector3 nowPos = effectObj.transform.localPosition;
            nowPos.z = -70;
            nowPos.y = 0;
            effectObj.transform.localPosition = nowPos;
            if (_effectTrumpControler != null)
            {
                if (!IsOpened)
                {
                    _effectTrumpControler.Clear(true);
                    _effectTrumpControler = null;
                }
                else
                {
                    _effectTrumpControler.SetLoop(true);
                    _effectTrumpControler.Show();
                }
            }
            NGUITools.FindInChild<Button>(gameObject, "mask").onClick = (GameObject o) => { CloseView(); };
        }

        void showCardItem()
        {
            gameObject.SetActive(true);

            trumpItem.SetActive(true);
            SetIconSpriteName(trumpItem, trumpId);

            int star = (int)(ptrump != null ? ptrump.star : (uint)BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId).born_star  );
            for (int i = 1; i <= TrumpLogic.MaxStar; i++)
            {
                NGUITools.FindChild(trumpItem.gameObject, "stars/" + i).SetActive(i <= star);
            }
            // Tips are registered after SetIconSpriteName, which turns tips off on the container.
            Singleton<TipsManager>.Instance.regisetTipsByTrump(trumpId, trumpItem);
            // The laid-out position is read before the item is moved to the start point, and it
            // becomes the tween's end.
            Vector3 endPos = trumpItem.transform.localPosition;
            // The card flies in from (0,220) while scaling from zero to full size, both over
            // iconEffectDuration.
            Vector3 startPos = new Vector3(0, 220);

            trumpItem.gameObject.transform.localPosition = startPos;
            // AddMissingComponent reuses tween components already on the item instead of stacking
            // new ones.
            TweenPosition tweenPos = NGUITools.AddMissingComponent<TweenPosition>(trumpItem.gameObject);
            tweenPos.from = startPos;
            tweenPos.to = endPos;
            tweenPos.style = UITweener.Style.Once;
            tweenPos.method = UITweener.Method.EaseInOut;
            tweenPos.duration = iconEffectDuration;

            TweenScale tweenScale = NGUITools.AddMissingComponent<TweenScale>(trumpItem.gameObject);
            tweenScale.from = Vector3.zero;
            tweenScale.to = Vector3.one;
            tweenScale.style = UITweener.Style.Once;
            tweenScale.method = UITweener.Method.EaseInOut;
            tweenScale.duration = iconEffectDuration;
            tweenPos.Begin();
            tweenScale.Begin();
            NGUITools.FindInChild<Button>(gameObject, "mask").onClick = (GameObject o) => { CloseView(); };
        }


        void SetIconSpriteName(ItemContainer item, uint trumpId)
        {
            item.setTipsActive(false);
            item.setGoods(trumpId, 0, true);
            item.updateGoodsSprite();
        }

        /// <summary>
        /// On reconnect the reveal is closed rather than kept open.
        /// </summary>
        public override void OnReConnect()
        {
            CloseView();
        }

        public override void Destroy()
        {
            // The model is disposed before the base teardown runs.
            destroyModel();
            base.Destroy();
        }

        private void destroyModel()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }



        private void showWeaponInfo()
        {
            // Weapon mode reuses the pet area for the role model and hides the card.
            petGo.SetActive(true);
            trumpItem.gameObject.SetActive(false);
            // The weapon id comes from FirstPayView.weaponId, not from an open argument.
            var equipVo = BaseDataMgr.instance.getEquipVo(FirstPayView.weaponId);
            txtName.text = equipVo.name;
            // The description is a localized white label followed by a green +288.
            string msg = string.Format("[FFFFFF]{0}[-]", LanguageManager.GetWord("CommonGetTreasure_100"));
            msg += string.Format("[03cc04]{0}[-]", "+288");
            txtDesc.text = msg;
            txtSkill.text = equipVo.desc;
            loadRoleModel();
        }

        void loadRoleModel()
        {
            // A new role is created only when none exists or its object is gone; otherwise the
            // earlier one is kept.
            if (RoleModel == null || RoleModel.GoBase == null)
            {
                RoleModel = new RoleDisplay();
                // The role is built from the player's job and fashion with the weapon, and its
                // placement happens in LoadRoleCallBack.
                RoleModel.CreateRole(MeVo.instance.job, FirstPayView.weaponId, 0, MeVo.instance.fashionId, 0, 0, 0, LoadRoleCallBack);
            }
        }

        public void LoadRoleCallBack(GameObject go)
        {
            if (!IsOpened)
                return;
            // Placement is skipped if the role or its object is missing, but the mask is still
            // wired below.
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                // Job 1 faces 180 degrees at scale 180 and y 0; any other job faces 120 degrees at
                // scale 240 and y -62.
                if (MeVo.instance.job == 1)
                {
                    RoleModel.GoBase.transform.localPosition = new Vector3(10, 0f - 0, 0);
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180 + 0, Vector3.up);
                    RoleModel.GoBase.transform.localScale = new Vector3(180, 180, 180);
                }
                else
                {
                    RoleModel.GoBase.transform.localPosition = new Vector3(10, 0f - 62, 0);
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(0 + 120, Vector3.up);
                    RoleModel.GoBase.transform.localScale = new Vector3(240, 240, 240);
                }
                // Under GoCloth, only the child named Bip001 stays active, and every sibling is
                // hidden.
                for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
                {
                    Transform t = RoleModel.GoCloth.transform.GetChild(i);
                    if (t.gameObject.name == "Bip001")
                    {
                        t.gameObject.SetActive(true);
                    }
                    else
                    {
                        t.gameObject.SetActive(false);
                    }
                }
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("TopUI"));
            }
            NGUITools.FindInChild<Button>(gameObject, "mask").onClick = (GameObject o) => { CloseView(); };
        }
    }
}
