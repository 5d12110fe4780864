/*
 * Shows a pop-up after a wing upgrade that compares the wing held before with the one held now. A
 * caller first passes the old level to setViweData, which also records the key of the first
 * growList entry as the old wing id. When the view later opens, HandleAfterOpenView reads that
 * same entry again as the new wing. It looks both ids up as equipment data and fills the two
 * names, item slots and level labels. Init hooks the mask to close the view and requests a
 * background effect, which is parented and enlarged when the load callback arrives.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using UnityEngine;

using Proto;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingUpAlert : BaseView<WingUpAlert>
    {
        private UISprite bg;
     
        private UIWidgetContainer mask;

        private UILabel txtName1;
        private UILabel txtName2;
        /// <summary>
        /// Both values are captured by setViweData and keep those values until it is called again.
        /// </summary>
        private int oldLv;
        private uint oldWingId;
     
        public WingUpAlert()
            : base()
        {

        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isShowTween
        {
            get { return true; }
        }


        protected override void Init()
        {
            bg = this.FindInChild<UISprite>("info/background");
            mask = this.FindInChild<UIWidgetContainer>("mask");
            // A click anywhere on the mask dismisses the alert.
            mask.onClick = delegate(GameObject go) { this.CloseView(); };
            // The effect loads through a callback, so the view may already be gone when
            // BgEffectCreatedCallback runs.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), BgEffectCreatedCallback);

            txtName1 = NGUITools.FindInChild<UILabel>(this.gameObject, "info/name/label1");
            txtName2 = NGUITools.FindInChild<UILabel>(this.gameObject, "info/name/label2");
        }

        void BgEffectCreatedCallback(GameObject obj)
        {
            // Returns without adding anything if the view's GameObject is gone by the time the
            // asset arrives.
            if (this.gameObject == null)
            {
                return;
            }
            GameObject effect = NGUITools.AddChild(this.gameObject, obj);
            CommonEffectControler.DoGameObject(effect, UrlUtils.GetUIEffectUrl("30017"));
            effect.transform.localPosition = new Vector3(-12.5f, 200);
            ParticleSystem[] ps = effect.GetComponentsInChildren<ParticleSystem>(true);

            // Every particle system under the effect, inactive ones included, gets 1.2 times its
            // start size and speed; for example, a start size of 1.0 becomes 1.2.
            foreach (ParticleSystem p in ps)
            {
                p.startSize *= 1.2f;
                p.startSpeed *= 1.2f;
            }


            // NGUITools.SetLayer applies the layer to the effect and all its children, so the
            // whole effect renders on TopUI.
            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
        }



        /// <summary>
        /// The old wing id is read from the current growList[0] here, so this must be called while
        /// that entry still holds the pre-upgrade wing. growList must not be empty.
        /// </summary>
        public void setViweData(int lv)
        {
            oldLv = lv;
            oldWingId = Singleton<WingMode>.Instance.wingInfo.growList[0].key;      
        }

        public override void OpenView()
        {
            base.OpenView();
        }


        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3017");
            NGUITools.SetLayer(this.mask.gameObject, LayerMask.NameToLayer("Viewport"));
            // Reads the same growList[0] entry that setViweData read; if it has not changed in
            // between, both sides show the same wing.
            uint wingId = Singleton<WingMode>.Instance.wingInfo.growList[0].key;

            SysEquipVo oldWing = BaseDataMgr.instance.GetDataById<SysEquipVo>(oldWingId);
            SysEquipVo newWing = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);

            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;
            txtName1.text = ColorUtils.GetEquipColor(oldWing.color, oldWing.name);
            txtName2.text = ColorUtils.GetEquipColor(newWing.color, newWing.name);
      
            // AddMissingComponent reuses an ItemContainer already on the slot, so reopening the
            // alert does not stack components.
            ItemContainer itemContainer1 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/1")).initContainer();
            itemContainer1.setTipsActive(false);
            itemContainer1.setGoods((uint)oldWing.id);
            itemContainer1.updateGoodsSprite();
            itemContainer1.setItemCount(0);

            ItemContainer itemContainer2 = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/2")).initContainer();
            itemContainer2.setTipsActive(false);
            itemContainer2.setGoods((uint)newWing.id);
            itemContainer2.updateGoodsSprite();
            itemContainer2.setItemCount(0);

            // The old level is passed through a localized format string, while the new level is
            // shown as the bare number from wingInfo.
            NGUITools.FindInChild<UILabel>(this.gameObject, "info/lv/label1").text = string.Format(LanguageManager.GetWord("WingUpAlert_100"), oldLv);
            NGUITools.FindInChild<UILabel>(this.gameObject, "info/lv/label2").text = wingInfo.level.ToString() ;

            // Turning the root off and on makes Unity run OnDisable and OnEnable again on it and
            // its active children, after the new content has been set.
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);

        }

        public override void CloseView()
        {

            base.CloseView();

        }

       

      
    }
}
