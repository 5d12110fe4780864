/*
 * Drives one row of the medicine list. It binds a server medicine record to the cloned row's icon,
 * name, attribute, experience bar and red-dot marker, and it can float a gain label. Init must run
 * first, because it looks up every child widget that SetMedicineInfo, showAttrAdd and
 * SetItemSelect later write to. The view creates these rows and rebinds them on each refresh,
 * passing null to hide surplus rows. It reads GetType to match clicks and upgrades back to a
 * medicine type.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Alchemy;
using Proto;
using Com.Game.Module.Manager;
using com.game.vo;
using Com.Game.Module.Role;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Alchemy.Medicine
{
    public class MedicineLeftItem
    {
        public GameObject leftItemGameObejct;
        private UISprite Icon;
        private UILabel labName;
        private UILabel labAttr;
        private UILabel labAttrAdd;
        private UISprite selectIcon;
        /// <summary>
        /// Marker that SetMedicineInfo shows when the medicine can still be leveled; it starts
        /// hidden.
        /// </summary>
        private GameObject hhhd;
        public Button btnObj;
        private UIProgressBar expProgressBar;
        private UILabel lblProgressValue;
        /// <summary>
        /// Null until SetMedicineInfo binds a record, and null again after Dispose; GetType reads
        /// it directly, so GetType needs a bound record.
        /// </summary>
        private PCustomDataType.PMedicine medicineInfo=null;
        public MedicineLeftItem()
        {
        }

        public void Init(GameObject obj)
        {
            leftItemGameObejct = obj;

            initView();


        }

        private void initView()
        {
            btnObj = this.leftItemGameObejct.GetComponent<Button>();
            this.Icon = NGUITools.FindInChild<UISprite>(this.leftItemGameObejct, "icon");
            this.hhhd = NGUITools.FindChild(this.leftItemGameObejct, "hhhd");
            this.hhhd.SetActive(false);
            this.labName = NGUITools.FindInChild<UILabel>(this.leftItemGameObejct, "lable_name");
            this.labAttr = NGUITools.FindInChild<UILabel>(this.leftItemGameObejct, "lable_attr");
            this.labAttrAdd = NGUITools.FindInChild<UILabel>(this.leftItemGameObejct, "lable_attr_add");
            NGUITools.SetActive(this.labAttrAdd, false);
            this.selectIcon = NGUITools.FindInChild<UISprite>(this.leftItemGameObejct, "SelectedBackground");
            NGUITools.SetActive(selectIcon, false);
            this.lblProgressValue = NGUITools.FindInChild<UILabel>(this.leftItemGameObejct, "progress/Label");
            this.expProgressBar = NGUITools.FindInChild<UIProgressBar>(this.leftItemGameObejct, "progress");
            // Assigns the shared icon atlas once up front; SetMedicineInfo assigns it again on
            // each bind.
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            this.Icon.atlas = atlas;
        }

        public void SetMedicineInfo(PCustomDataType.PMedicine info)
        {
            this.medicineInfo = info;
            // A null record hides the whole row, which is how the view blanks rows beyond the
            // current medicine count.
            if (info == null)
            {
                this.leftItemGameObejct.SetActive(false);
                return;
            }
            this.leftItemGameObejct.SetActive(true);
            // The name line shows the medicine level against the player level, because the player
            // level is the cap that the upgrade check uses.
            this.labName.text = BaseDataMgr.instance.GetDataById<SysMedicineVo>(info.type).name + string.Format("    Lv. {0}/{1}",info.lvl,MeVo.instance.Level);
            int attrId = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(info.lvl, info.type, MedicineMode.MEDICINE_INDEX_ATTRID);
            uint num = VoUtils.GetAttrValueById(MeVo.instance, attrId);
            int attrValue = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(info.lvl, info.type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
            this.labAttr.text = string.Format("{0} +{1}", LanguageManager.GetWord("MedicineView.MedicineAttr" + info.type), attrValue);

            int exp = Singleton<MedicineMode>.Instance.GetMedicineExp(info.lvl);
            // The fill ratio is current exp over the exp needed to finish this level, e.g. 30 of
            // 100 gives 0.3; zero exp gives an empty bar.
            this.expProgressBar.value = info.exp == 0 ? 0 : 1f * info.exp / exp;
            this.lblProgressValue.text = string.Format("{0}/{1}", info.exp, exp);
            this.Icon.spriteName = BaseDataMgr.instance.getMedicineVoList(medicineInfo.type).icon.ToString();
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (atlas != null)
            {
                this.Icon.atlas = atlas;
                // Falls back to a default sprite name when the configured icon is not in the
                // atlas.
                if (atlas == null || atlas.GetSprite(this.Icon.spriteName) == null)
                {
                    this.Icon.spriteName = "100000";
                }
                this.Icon.MakePixelPerfect();
            }
            List<PCustomDataType.PGoods> goodsList = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, info.type);
            List<MedicineItemInfo> goodList1 = Singleton<MedicineView>.Instance.GetMedicineItems(goodsList);
            // These are the same two conditions the upgrade check requires: at least one medicine
            // goods stack of this type, and a level below the player level.
            if (goodList1.Count > 0 && this.medicineInfo.lvl < MeVo.instance.Level)
            {
                this.hhhd.SetActive(true);
            }
            else
            {
                this.hhhd.SetActive(false);
            }
        }

        /// <summary>
        /// Floats the given text from just right of the attribute label up 40 units over one
        /// second, then hides the label and rewinds the tween.
        /// </summary>
        public void showAttrAdd(string str)
        {
            // The tween component is reused across calls, and EventDelegate.Set replaces the end
            // handler, so repeated gains do not pile up callbacks.
            TweenPosition tp = NGUITools.AddMissingComponent<TweenPosition>(this.labAttrAdd.gameObject);
            EventDelegate.Set(tp.OnEnd, delegate()
            {
                NGUITools.SetActive(labAttrAdd, false);
                tp.ResetToBeginning();
            });
            // The start x is the label's x plus its width plus a 10-unit gap, e.g. x 100 and width
            // 80 give 190.
            float xStart = this.labAttr.transform.localPosition.x + this.labAttr.width + 10;
            float yStart = this.labAttr.transform.localPosition.y;
            tp.from = new Vector3(xStart, yStart);
            tp.to = new Vector3(xStart, yStart + 40);
            tp.duration = 1f;
            tp.method = UITweener.Method.EaseIn;
            // Places the label at the start point before playing, so a replay does not begin from
            // the previous end position.
            this.labAttrAdd.transform.localPosition = tp.from;
            this.labAttrAdd.text = str;
            tp.PlayForward();
            NGUITools.SetActive(labAttrAdd, true);
        }

        public byte GetType()
        {
            return medicineInfo.type;
        }

        public void SetItemSelect(byte type)
        {
            // Highlights only a bound row whose type matches; hidden rows never look selected.
            NGUITools.SetActive(this.selectIcon, this.medicineInfo != null && type == medicineInfo.type);
        }

        public void Dispose()
        {
            medicineInfo = null;
        }
    }
}
