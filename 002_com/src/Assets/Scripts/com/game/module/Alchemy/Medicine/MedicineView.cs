/*
 * Runs the medicine panel: a left list with one row per medicine type, a right list of owned
 * medicine goods for the selected type, the fight value and an absorb button. It listens to
 * MedicineMode. A full-list update rebuilds every left row, while a single-upgrade update
 * refreshes the changed row, floats its attribute gain and rebuilds the right list. Rows on both
 * sides are cloned from hidden templates and pooled; the pools grow but rows are never removed.
 * The absorb button sends a one-key upgrade through MedicineControl, or opens a guide view when
 * the selected type has no goods.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.Alchemy;
using com.game.Public.Message;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using UnityEngine;
using Proto;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.Alchemy.Medicine
{
    public class MedicineView : BaseView<MedicineView>
    {
        private List<MedicineLeftItem> medicineList;
        /// <summary>
        /// Merged goods for the selected type; SetAbsorbItemInfo rebuilds it, and AbsorbOnClick
        /// reads it to decide whether to upgrade.
        /// </summary>
        private List<MedicineItemInfo> goodList1;
        /// <summary>
        /// The selected medicine type; 0 means nothing is selected yet, in which case UpdateAll
        /// picks the first medicine.
        /// </summary>
        private byte selectType=0;
        public Button btn_absorb;//吸收
        private UILabel lab_absorb;
        private UILabel lab_noneTip;
        private UILabel lab_fightValue;
        private GameObject medicineItemLeft;
        private UIGrid medicineItemGridLeft;
        private UIScrollView medicineItemScrollView;
        private GameObject medicineItem;
        private List<MedicineRightItem> itemList;
        private UIGrid medicineItemGrid;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }


        protected override void Init()
        {
            // The templates are hidden; the visible rows are clones added under the same grids.
            this.medicineItemLeft = this.FindChild("left/content/grid/icon1");
            this.medicineItemLeft.SetActive(false);
            this.medicineItemScrollView = this.FindInChild<UIScrollView>("left/content");
            this.medicineItemGridLeft = this.FindInChild<UIGrid>("left/content/grid");
            // Each grid reposition resets its scroll view, so newly laid out rows come into view.
            this.medicineItemGridLeft.onReposition += this.medicineItemScrollView.ResetPosition;
            this.btn_absorb = FindInChild<Button>("right/btn_absorb");
            this.lab_absorb = FindInChild<UILabel>("right/btn_absorb/label");
            lab_noneTip = FindInChild<UILabel>("right/noneTip");
            lab_fightValue = FindInChild<UILabel>("right/txt1");
            btn_absorb.onClick = AbsorbOnClick;

            //ItemList
            this.medicineItem = NGUITools.FindChild(this.gameObject, "right/content/grid/item1");
            this.medicineItem.SetActive(false);
            UIScrollView scrollView = this.FindInChild<UIScrollView>("right/content");
            this.medicineItemGrid = this.FindInChild<UIGrid>("right/content/grid");
            this.medicineItemGrid.onReposition += scrollView.ResetPosition;
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated += this.UpdateMedicineInfoHander;

        }
        public override void CancelUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated -= this.UpdateMedicineInfoHander;
        }

        /// <summary>
        /// The codes come from MedicineMode: UPDATE_MEDICINE_LIST after the full list arrives, and
        /// UPDATE_MEDICINE after the delayed upgrade refresh.
        /// </summary>
        private void UpdateMedicineInfoHander(object sender, int code)
        {
            if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_LIST)
            {
                this.UpdateAll();
            }
            if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE)
            {
                this.UpdateOne();
            }
        }

        public void setSelectedType(byte selectType)
        {
            this.selectType = selectType;
        }

        /// <summary>
        /// Clones the left template under the grid, routes its click to LeftItemOnClick and adds it
        /// to the pool.
        /// </summary>
        private void AddItemLeft()
        {
            MedicineLeftItem item = new MedicineLeftItem();
            GameObject obj = NGUITools.AddChild(medicineItemGridLeft.gameObject, medicineItemLeft.gameObject);
            Button btn = obj.GetComponent<Button>();
            btn.onClick = this.LeftItemOnClick;
            item.Init(obj);
            medicineList.Add(item);
        }

        private void UpdateAll()
        {
            UpdateFightPoint();
            List<PCustomDataType.PMedicine> medicines = Singleton<MedicineMode>.Instance.medicineInfos;
            // The first call sizes the pool to the medicine count; later calls only add the
            // shortfall.
            if (medicineList == null)
            {
                medicineList = new List<MedicineLeftItem>(medicines.Count);
                for (byte i = 0; i < medicines.Count; i++)
                {
                    AddItemLeft();
                }
            }
            int medicineItemCount = medicineList.Count;
            if (medicineItemCount < medicines.Count)
            {
                for (byte i = 0; i < medicines.Count - medicineItemCount; ++i)
                {
                    AddItemLeft();
                }
            }
            int index = 0;
            foreach (MedicineLeftItem item in this.medicineList)
            {
                // Rows beyond the medicine count get null and hide themselves, e.g. 5 pooled rows
                // and 3 medicines leave rows 4 and 5 hidden.
                item.SetMedicineInfo(index < medicines.Count ? medicines[index] : null);
                ++index;
            }
            // The selection and the right list are refreshed only when there is at least one
            // medicine.
            if (medicines.Count > 0)
            {
                if (this.selectType == 0)
                {
                    this.selectType = medicines[0].type;
                }
                SetLeftSelectItem();
            }
            medicineItemGridLeft.Reposition();
            // A one-shot callback: it runs after the first full refresh that follows its setting,
            // then it is cleared.
            if (this.updateCallback != null)
            {
                this.updateCallback();
                updateCallback = null;
            }
        }

        private void UpdateOne()
        {
            UpdateFightPoint();
            // oldMedicine is the record that UpgradeMedicine replaced; its type locates both the
            // new record and the row to refresh.
            PCustomDataType.PMedicine oldMedicine = Singleton<MedicineMode>.Instance.oldMedicine;
            PCustomDataType.PMedicine newMedicine = Singleton<MedicineMode>.Instance.GetMedicineByType(oldMedicine.type);
            byte type = oldMedicine.type;
            int oldValue = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(oldMedicine.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRID);
            int aValue = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(oldMedicine.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
            // The floating gain is the attribute value at the new level minus the value at the old
            // level, e.g. 120 to 150 shows "+30".
            int newValue = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(newMedicine.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
            MedicineLeftItem modifyItem = null;
            int i = 0;
            for (; i < medicineList.Count; i++)
            {
                if (medicineList[i].GetType() == type)
                {
                    modifyItem = medicineList[i];
                    break;
                }
            }
            if (modifyItem != null)
            {
                // Uses the row index as an index into medicineInfos, which relies on UpdateAll
                // having bound the rows to the records in the same order.
                modifyItem.SetMedicineInfo(Singleton<MedicineMode>.Instance.medicineInfos[i]);
                if (newValue - aValue > 0)
                {
                    modifyItem.showAttrAdd("+" + (newValue - aValue));
                }
            }
            // Rebuilds the right list because the absorbed goods have changed.
            SetAbsorbItemInfo();
        }

        private void UpdateFightPoint()
        {
            lab_fightValue.text = LanguageManager.GetWord("MedicineView_100") + Singleton<MedicineMode>.Instance.totalFightValue;
        }

      

        public void AbsorbOnClick(GameObject go)
        {
            // Needs a selected type and a goodList1 built by an earlier SetAbsorbItemInfo, which
            // UpdateAll runs when medicines exist.
            if (selectType > 0)
            {
                if (this.goodList1.Count == 0)
                {
                   Singleton<GoodsGuideToGetView>.Instance.OpenTheView(5u);
                    return;
                }
                this.UpgradeMedicine();

            }
        }

        public void UpgradeMedicine()
        {
            Singleton<MedicineControl>.Instance.medicineOnekeyUpgrade();
            // Shows the waiting view tied to the absorb button while the upgrade request is
            // outstanding.
            Singleton<WaitingView>.Instance.DelayOpenView(btn_absorb);
        }


        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.UpdateAll();
        }

        /// <summary>
        /// Moves the highlight to selectType and lists that type's goods on the right.
        /// </summary>
        private void SetLeftSelectItem()
        {
            foreach (MedicineLeftItem item in this.medicineList)
            {
                item.SetItemSelect(this.selectType);
            }
            SetAbsorbItemInfo();
        }

        private void LeftItemOnClick(GameObject go)
        {
            // Finds the row whose clone was clicked and makes its medicine type the selection.
            foreach (MedicineLeftItem item in this.medicineList)
            {
                if (item.leftItemGameObejct == go)
                {
                    this.selectType = item.GetType();
                    break;
                }
            }
            this.SetLeftSelectItem();
        }

        /// <summary>
        /// Rebuilds the right list. It merges the selected type's goods, switches the button text
        /// and the empty tip, and hides every pooled row. It then shows and fills one row per
        /// merged goods entry, cloning more rows when the pool is short.
        /// </summary>
        private void SetAbsorbItemInfo()
        {
            GameObject obj;
            List<PCustomDataType.PGoods> goodsList = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, this.selectType);
           goodList1 = GetMedicineItems(goodsList);
            if (goodList1.Count > 0)
            {
                NGUITools.SetActive(this.lab_noneTip, false);
                this.lab_absorb.text = LanguageManager.GetWord("MedicineView_700");
            }
            else
            {
                NGUITools.SetActive(this.lab_noneTip, true);
                this.lab_absorb.text = LanguageManager.GetWord("MedicineView_800");
            }
            int itemCount = goodList1.Count;
            if(itemList ==null) itemList = new List<MedicineRightItem>();
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObejct.SetActive(false);
            }
            for (int i = 0; i < itemCount; i++)
            {
                if(i>=itemList.Count){
                    obj = NGUITools.AddChild(this.medicineItemGrid.gameObject,this.medicineItem.gameObject);
                    MedicineRightItem item = new MedicineRightItem();
                    item.Init(obj);
                    itemList.Add(item);
                }
                itemList[i].SetItemInfo(goodList1[i]);
                itemList[i].gameObejct.SetActive(true);
            }
            this.medicineItemGrid.Reposition();
        }

        // /查找Guide按钮
        public Button CheckGuideButton(byte type)
        {
            // Scrolls the list for the type, then returns that row's button, or null when no row
            // has the type.
            List<MedicineLeftItem> newList = this.SetViewPos(type);
            for (int i = 0; i < newList.Count; i++)
            {
                if(newList[i].GetType() == type)
                {
                    return newList[i].btnObj;
                }
            }
            return null;
        }

        /// <summary>
        /// With more than four rows, it sorts a copy top to bottom by world y and finds the type's
        /// position. Positions 4 and later scroll the list to a fixed lower offset, and earlier
        /// ones scroll back to the top. With four or fewer rows nothing scrolls, and the pool is
        /// returned in its own order.
        /// </summary>
        private List<MedicineLeftItem> SetViewPos(byte type)
        {
            if (this.medicineList.Count <= 4)
            {
            	return medicineList;
            }
            List<MedicineLeftItem> newMedList = new List<MedicineLeftItem>();
            for (int i = 0; i < this.medicineList.Count; i++)
			{
			     newMedList.Add(medicineList[i]);
			}
            newMedList.Sort(CompareByPosYFunc);
            int index = 0;
            for (int i = 0; i < newMedList.Count; i++)
            {
                if(newMedList[i].GetType() == type)
                {
                   index  = i;
                   break;
                }
            }
            // If the type is not found, index stays 0 and the list scrolls to the top.
            if(index >= 4)
            {
            	this.medicineItemScrollView.MoveAbsolute(new Vector3(0f, 1.36f, 0f));
            }else{
            	this.medicineItemScrollView.MoveAbsolute(new Vector3(0f, 0f, 0f));
            }
            return newMedList;
        }

        /// <summary>
        /// Puts higher rows first: a left y of 0.5 against a right y of 0.2 gives -1, so the 0.5
        /// row sorts earlier; equal y gives 0.
        /// </summary>
        public int CompareByPosYFunc(MedicineLeftItem left, MedicineLeftItem right)
        {
            if (left.leftItemGameObejct.transform.position.y > right.leftItemGameObejct.transform.position.y)
            {
                return -1;
            }
            else if (left.leftItemGameObejct.transform.position.y < right.leftItemGameObejct.transform.position.y)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Merges goods stacks by goods id and sums their counts, e.g. stacks of 3 and 2 with the
        /// same id become one entry of 5. Name and exp come from the item table the first time each
        /// id is seen. MedicineLeftItem also calls this for its red-dot check.
        /// </summary>
        public List<MedicineItemInfo> GetMedicineItems(List<PCustomDataType.PGoods> goodsList)
        {
            List<MedicineItemInfo> dataList = new List<MedicineItemInfo>();
            foreach (PCustomDataType.PGoods item in goodsList)
            {
                bool isUsed = false;
                foreach (MedicineItemInfo mItem in dataList)
                {
                    if (mItem.goodsId == item.goodsId)
                    {
                        mItem.count += item.count;
                        isUsed = true;
                        break;
                    }
                }
                if (isUsed) continue;
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(item.goodsId);
                MedicineItemInfo info = new MedicineItemInfo();
                info.count = item.count;
                info.goodsId = item.goodsId;
                info.name = vo.name;
                info.exp = vo.other;
                dataList.Add(info);
            }
            return dataList;
        }
    }
}
