/*
 * Shows a popup for reaching a new state level. Init wires the close mask, finds the labels and
 * the two reward slots, and starts an async load of a background effect; BgEffectCreatedCallback
 * attaches that effect when it arrives. HandleAfterOpenView plays a sound and clears the model's
 * pending-popup flag. It then fills the title, combat power and two reward items from the level,
 * title and item config tables, looked up by StateLevelModel.stateLevelId. The reward slots are
 * created in Init, so Init must run before HandleAfterOpenView fills them.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.module.effect;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.module.hud;
using com.u3d.bases.display.character;
using com.game.sound;

namespace Assets.Scripts.com.game.module.StateLevel.Up
{
    class StateLevelUpView : BaseView<StateLevelUpView>
    {
        private UILabel lblTtile;
        private UILabel lblPower;
        private ItemContainer item1;
        private ItemContainer item2;
        private Button mask;

        public override string url
        {
            get { return "UI/StateLevel_Up/StateLevelUpView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isShowTween
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        #region over
        protected override void Init()
        {
            mask = FindInChild<Button>("mask");
            // Clicking anywhere on the mask closes the popup.
            mask.onClick = delegate(GameObject go)
            {
                CloseView();
            };

            lblTtile = FindInChild<UILabel>("window/body/info/txt_title");
            lblPower = FindInChild<UILabel>("window/body/info/zhanli");
            // Each reward slot gets an ItemContainer added at runtime. HandleAfterOpenView later
            // fills the two slots from the first and second id/count pair in the level config.
            item1 = FindInChild<Transform>("window/body/reward/1").gameObject.AddComponent<ItemContainer>().initContainer();
            item2 = FindInChild<Transform>("window/body/reward/2").gameObject.AddComponent<ItemContainer>().initContainer();

            // The effect arrives asynchronously, so the view may already be gone when the callback
            // runs.
            AssetManager.Instance.LoadAsset<GameObject>(global::com.game.utils.UrlUtils.GetUIEffectUrl("30017"), BgEffectCreatedCallback);
        }
        void BgEffectCreatedCallback(GameObject obj)
        {
            // Stops if the view object no longer exists by the time the asset finishes loading,
            // since AddChild needs it as the parent.
            if (gameObject == null)
            {
                return;
            }

            GameObject go = NGUITools.AddChild(gameObject, obj);
            CommonEffectControler.DoGameObject(go, global::com.game.utils.UrlUtils.GetUIEffectUrl("30017"));
            go.transform.localPosition = new Vector3(-12.5f, 200f);
            // Includes inactive children. Each particle system's start size and speed grow by 20
            // percent, e.g. a start size of 2 becomes 2.4.
            ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>(true);
            foreach (ParticleSystem p in particles)
            {
                p.startSize *= 1.2f;
                p.startSpeed *= 1.2f;
            }

            // Moves the effect and all its children to the TopUI layer so it renders with the rest
            // of this top-layer view.
            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// set mode
        /// </summary>
        /// <param name="obj"></param>
        private void SetMode(GameObject obj)
        {
            // Places a copy of the given model under window/NPC_bust at a fixed offset, scaled by
            // 125 on x and y. It then moves the container and its children to the TopUI layer.
            GameObject container = NGUITools.FindChild(gameObject, "window/NPC_bust");
            GameObject mode = UnityEngine.Object.Instantiate(obj) as GameObject;
            mode.transform.parent = container.transform;
            mode.transform.localPosition = new Vector3(-6, -254, 0);
            mode.transform.localScale = new Vector3(125, 125, 0);

            NGUITools.SetLayer(container.gameObject, LayerMask.NameToLayer("TopUI"));
        }

        /// <summary>
        /// open后处理
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // 播放升级音乐
            SoundMgr.Instance.PlayUIAudio("3017");

            // Clears the flag so the popup is not requested again for the same level-up.
            Singleton<StateLevelModel>.Instance.needOpenUpView = false;

            // The mask goes to the Viewport layer, separate from the TopUI layer used by the
            // effect.
            NGUITools.SetLayer(mask.gameObject, LayerMask.NameToLayer("Viewport"));

            /* 表现数据 */
            uint levelId = Singleton<StateLevelModel>.Instance.stateLevelId;
            // If the level has no config row, the method stops here and leaves the labels and
            // reward slots unfilled.
            SysLevelVo levelVo = BaseDataMgr.instance.GetDataById<SysLevelVo>(levelId);
            if (levelVo == null)
            {
                return;
            }

            // 称号
            lblTtile.text = string.Format(LanguageManager.GetWord("StateLevelUpView_100"), levelVo.lvl_name);

            // The title is optional. When the level grants a title that exists in config, its
            // badge is added and the power label shows that title's capacity; otherwise the power
            // label keeps its text.
            SysTitleVo titleVo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)levelVo.reward_title);
            if (titleVo != null)
            {
                GameObject titleObject = HudView.Instance.AddTitleUI(FindInChild<Transform>("window/body/info/title").gameObject);
                titleObject.transform.localPosition = new Vector3(92, -22, 0);
                PlayerDisplay.SetTitleInfo(titleObject, (uint)titleVo.id, 0);

                // 战力
                // .. 根据称号找到战力
                lblPower.text = titleVo.capacity.ToString();
            }

            // 奖励
            int[] rewards = StringUtils.GetArrayStringToInt(levelVo.reward_item);
            // reward_item is read as a flat list of at least four integers: the id and count of
            // the first reward, then the id and count of the second. For example, {101, 5, 202, 1}
            // shows item 101 × 5 and item 202 × 1.
            SysItemVo item1Vo = BaseDataMgr.instance.GetDataById<SysItemVo>(Convert.ToUInt32(rewards[0]));
            item1.setGoods((uint)item1Vo.id, 0, true);
            item1.setItemCount((uint)rewards[1], true);
 		    item1.updateGoodsSprite();

            SysItemVo item2Vo = BaseDataMgr.instance.GetDataById<SysItemVo>(Convert.ToUInt32(rewards[2]));
            item2.setGoods((uint)item2Vo.id, 0, true);
            item2.setItemCount((uint)rewards[3], true);
 			item2.updateGoodsSprite();

            // A little dirty way (hide&show) to update resource
            gameObject.SetActive(false);
            // Disabling and then re-enabling the root runs OnDisable and OnEnable on every
            // component beneath it.
            gameObject.SetActive(true);
    }

        #endregion
    }
}
