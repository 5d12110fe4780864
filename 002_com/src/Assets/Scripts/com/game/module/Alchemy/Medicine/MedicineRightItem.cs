/*
 * Fills one cloned row of the absorbable-goods list from a MedicineItemInfo: exp with a localized
 * suffix, name and count. It then lets ItemManager set up the row as the base goods with that id.
 * Init must run before SetItemInfo so that the labels are found; the view pools these rows and
 * toggles them through gameObejct.
 */
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.module.Alchemy;
using UnityEngine;
using com.game.manager;

namespace Assets.Scripts.com.game.module.Alchemy.Medicine
{
    public class MedicineRightItem 
    {
        public GameObject gameObejct
        {
            get { return this.medicineItemGameObejct; }
        }
        private GameObject medicineItemGameObejct;
        
        private UILabel expLabel;
        private UILabel nameLabel;
        private UILabel numLabel;
        private MedicineItemInfo itemData;

        public void Init(GameObject obj)
        {
            this.medicineItemGameObejct = obj;

            initView();


        }

        private void initView()
        {
            this.expLabel = NGUITools.FindInChild<UILabel>(this.medicineItemGameObejct, "exp");
            this.nameLabel = NGUITools.FindInChild<UILabel>(this.medicineItemGameObejct, "name");
            this.numLabel = NGUITools.FindInChild<UILabel>(this.medicineItemGameObejct, "num");
        } 

        public void SetItemInfo(MedicineItemInfo info)
        {
            itemData = info;
            // exp holds the per-item exp copied from the item table.
            this.expLabel.text = itemData.exp+LanguageManager.GetWord("MedicineRightItem_100");
            this.nameLabel.text = itemData.name;
            this.numLabel.text = info.count.ToString();
            Singleton<ItemManager>.Instance.InitItem(medicineItemGameObejct, itemData.goodsId, ItemType.BaseGoods, null);
            
        }

        public void Dispose()
        {
            itemData = null;
        }
    }
}
