/*
 * Runs the mount training screen for one mount: it shows each talent value against its cap as a
 * slider, shows the pending change from the last training roll, and shows how many of the mount's
 * soul fragments are in the bag. OpenView must run first, because it sets the mount id and its
 * config row, and every handler reads them. Button clicks and the half-second auto timer in Update
 * send train or save requests through MountControl. Results come back through MountMode's
 * dataUpdated event: code 11 repaints the pending change labels and code 12 repaints the saved
 * values. The text of the add labels also serves as state, since an empty label means no roll is
 * waiting to be saved.
 */
using System;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.Role;
using com.game.data;
using com.game.vo;
using com.game.utils;
using com.game.manager;
using UnityEngine;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using System.Collections.Generic;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Mount
{
    //坐骑培养界面
    public class MonutTrainView : BaseView<MonutTrainView>
    {
        public override string url
        {
            get { return "UI/Mount/MountTrainView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Icon and name widgets for the fragment; itemObj is the container that actually shows the
        /// fragment and the owned/required count.
        /// </summary>
        private UISprite itemIcon; //坐骑碎片图标
        private UILabel itemName; //坐骑碎片名称
        private ItemContainer itemObj;//碎片容器
        private Button btnAuto;
        /// <summary>
        /// Mount id given to OpenView; MountVo is its SysMount config row, which supplies soul_id
        /// and the per-attribute caps in att.
        /// </summary>
        private uint id;
        private SysMount MountVo;
        /// <summary>
        /// While isAuto is true, Update calls autoTrain whenever Time.time passes nextAutoTime,
        /// then pushes nextAutoTime 0.5 s ahead.
        /// </summary>
        private bool isAuto = false;
        private float nextAutoTime;

        /// <summary>
        /// Four parallel arrays, one entry per talent row 0..3, filled in Init from the children
        /// "train/property/{i}/...". Server lists are indexed straight into them, so they must not
        /// hold more than four entries.
        /// </summary>
        private UISlider[] slideres = new UISlider[4];
        private UILabel[] lbl_adds = new UILabel[4];
        private UILabel[] lbl_values = new UILabel[4];
        private UILabel[] lbl_title = new UILabel[4];

        protected override void Init()
        {
            Button btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject go)
            {
                CloseView();
            };

            Button btn_train = FindInChild<Button>("train/btn_train");
            btn_train.onClick = trainOnClick;
            Button btn_save = FindInChild<Button>("train/btn_save");
            btn_save.onClick = saveOnClick;
            btnAuto = FindInChild<Button>("train/btn_auto");
            btnAuto.onClick = autoOnClick;
            // Adds an ItemContainer to the item child if it has none and initialises it;
            // showItemIcon later fills it.
            itemObj = FindChild("train/lbl_xiaohao/item").AddMissingComponent<ItemContainer>().initContainer();
            for (int i = 0; i < slideres.Length; i++)
            {
                slideres[i] = FindInChild<UISlider>("train/property/" + i + "/slider");
                lbl_values[i] = FindInChild<UILabel>("train/property/" + i + "/slider/hh");
                lbl_title[i] = FindInChild<UILabel>("train/property/" + i + "/title");
                lbl_adds[i] = FindInChild<UILabel>("train/property/" + i + "/add");
            }
        }
        protected override void HandleAfterOpenView()
        {
            // Draws the saved talents as "value/cap" with slider fill value/cap, for example 250
            // against cap 1000 gives 0.25. It then draws any pending roll from talentTmp. Nothing
            // is drawn if MountMode has no data for this id.
            PMount pMount = MountMode.Instance.getPMount(id);
            if (pMount != null)
            {
                List<PKeyValue> talent = pMount.talent;
                for (int i = 0; i < talent.Count; i++)
                {
                    lbl_values[i].text = talent[i].val + "/" + getMaxTalent(i);
                    slideres[i].value = (float)talent[i].val / getMaxTalent(i);
                    string attrname = LanguageManager.GetWord("Role.Attr" + talent[i].key);
                    lbl_title[i].text = attrname + LanguageManager.GetWord("MonutTrainView_100");//+属性值
                }
                List<PKeyValue> listTmp = pMount.talentTmp;
                for (int i = 0; i < listTmp.Count; i++)
                {
                    // A positive raw value is shifted down by 100 before display, so 105 shows as
                    // +5 and 97 as -3, while 0 stays 0.
                    int value = listTmp[i].val > 0 ? Convert.ToInt32(listTmp[i].val) - 100 : Convert.ToInt32(listTmp[i].val);
                    lbl_adds[i].text = getAddColor(value) + getPropertyNum(value) + "[-]";
                }
            }
            // The fragment display needs MountVo.soul_id, so it is only shown for a real id.
            if (id > 0)
            {
                showItemIcon();
            }
        }
        public override void RegisterUpdateHandler()
        {
            MountMode.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            MountMode.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// Code 11 follows a train reply, which also changes the fragment count, so the icon is
        /// refreshed too. Code 12 repaints the bars from the saved list.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 11) //培养
            {
                updateProperty();
                showItemIcon();
            }
            else if (code == 12)//培养保存
            {
                savePropertryOK();
            }
        }
        /// <summary>
        /// 打开坐骑培养界面
        /// </summary>
        /// <param name="id"></param>
        public void OpenView(uint id)
        {
            // id and MountVo are set before base.OpenView so that the open handlers already see
            // them.
            this.id = id;
            MountVo = BaseDataMgr.instance.GetDataById<SysMount>(id);
            base.OpenView();
        }
        private void trainOnClick(GameObject go)
        {
            // Stops when every talent already equals its cap.
            if (chaeckTrainIsMax())
            {
                MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            // With no fragment in the bag, the guide view for obtaining that item opens instead of
            // a request.
            if (GoodsMode.Instance.getGoodsCountInBag(MountVo.soul_id) <= 0)
            {
                GoodsGuideToGetView.Instance.OpenTheView(MountVo.soul_id);
                return;
            }
            else
            {
                // A filled add label means an unsaved roll is on screen. A new roll replaces it,
                // so the player must confirm through the alert before requestTrain runs.
                if (!addNumIsNullorEmpty())
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_300"), string.Empty, requestTrain, string.Empty);
                }
                else
                {
                    requestTrain();
                }
            }
        }
        private void requestTrain()
        {
            // false marks a manual roll. Its result stays pending until it is saved.
            MountControl.Instance.request66_5(id, false);
        }
        private void autoTrain()
        {
            if (chaeckTrainIsMax())
            {
                MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"), MessageManager.ShowType.NORMAL);
                // At the cap, calling autoOnClick flips isAuto off, which stops the timer and
                // clears the add labels.
                autoOnClick(null);
            }
            else if (GoodsMode.Instance.getGoodsCountInBag(MountVo.soul_id) <= 0)
            {
                // Running out of fragments opens the guide view and closes this screen.
                GoodsGuideToGetView.Instance.OpenTheView(MountVo.soul_id);
                CloseView();
                return;
            }
            else
            {
                // true marks an auto roll. Its reply also carries the talent values, which
                // MountControl passes straight to MountMode.OnTrainSave.
                MountControl.Instance.request66_5(id, true);
            }
        }
        private void saveOnClick(GameObject go)
        {
            // Empty add labels mean no roll is on screen, so there is nothing to save.
            if (isSaveValue())
            {
                return;
            }
            else if (!isSave())
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_400"), string.Empty, savePropertry, string.Empty);
                return;
            }
            savePropertry();
        }
        /// <summary>
        /// 自动培养/停止育
        /// </summary>
        /// <param name="go"></param>
        private void autoOnClick(GameObject go)
        {
            // One button both starts and stops auto mode, and its label swaps between the two
            // words. Stopping also wipes the pending change labels.
            isAuto = !isAuto;
            if (isAuto)
            {
                btnAuto.label.text = LanguageManager.GetWord("MonutTrainView_500"); 
            }
            else
            {
                btnAuto.label.text = LanguageManager.GetWord("MonutTrainView_600"); 
                for (int i = 0; i < lbl_adds.Length; i++)
                {
                    lbl_adds[i].text = string.Empty;
                }
            }
        }
        private void savePropertry()
        {
            // The labels are cleared before the request is sent. After that, addNumIsNullorEmpty
            // returns true, so the next train needs no confirmation.
            for (int i = 0; i < lbl_adds.Length; i++)
            {
                lbl_adds[i].text = string.Empty;
            }
            MountControl.Instance.request66_6(id);
        }
        
        private void savePropertryOK()
        {
            // listTrainSave is read from MountMode, which the save path fills before raising code
            // 12.
            List<PKeyValue> list = MountMode.Instance.listTrainSave;
            for (int i = 0; i < list.Count; i++)
            {
                lbl_values[i].text = list[i].val + "/" + getMaxTalent(i);
                slideres[i].value = (float)list[i].val / getMaxTalent(i);
            }
        }
        /// <summary>
        /// 增加值是否为负数
        /// </summary>
        /// <param name="addNum"></param>
        /// <returns></returns>
        private string getAddColor(int addNum)
        {
            // Picks an NGUI color tag by the sign of the change. The caller closes the tag with
            // "[-]".
            if (addNum > 0)
            {
                return "[03cc04]";
            }
            else if (addNum == 0)
            {
                return "[FFFFFF]";
            }
            return "[db0d0d]";
        }
        private string getPropertyNum(int num)
        {
            // Only positive numbers get a "+" sign, because negatives already carry "-" from
            // ToString and 0 stays "0".
            if (num > 0)
            {
                return "+" + num;
            }
            return num.ToString();
        }
        //培养
        private void updateProperty()
        {
            // listTrain is the latest roll, stored by MountControl before it raises code 11. It is
            // read for all four rows, so it needs at least four entries.
            List<PKeyValue> list = MountMode.Instance.listTrain;
            for (int i = 0; i < slideres.Length; i++)
            {
                int value = list[i].val > 0 ? Convert.ToInt32(list[i].val) - 100 : Convert.ToInt32(list[i].val);
                lbl_adds[i].text = getAddColor(value) + getPropertyNum(value) + "[-]";
            }
        }
        private int comparFuncPro(PKeyValue a, PKeyValue b)
        {
            return int.Parse(a.key.ToString()) - int.Parse(b.key.ToString());
        }
        /// <summary>
        /// 做加的界面为空，转过来的时候为空
        /// </summary>
        /// <returns></returns>
        private bool addNumIsNullorEmpty()
        {
            for (int i = 0; i < lbl_adds.Length; i++)
            {
                // Returns true as soon as any row is empty, so one cleared label counts as "no
                // pending roll".
                if (string.IsNullOrEmpty(lbl_adds[i].text))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 是否保存
        /// </summary>
        /// <returns></returns>
        private bool isSave()
        {
            // Adds up val - 100 over every positive entry, and 0 over a raw 0. For example 105, 98, 100 and 100 give 5 - 2 + 0
            // + 0 = 3, which is at least 0, so the save goes ahead without asking.
            List<PKeyValue> list = MountMode.Instance.listTrain;
            int value = 0;
            for (int i = 0; i < list.Count; i++)
            {
                value += list[i].val > 0 ? Convert.ToInt32(list[i].val) - 100 : Convert.ToInt32(list[i].val);
            }
            return value >= 0;
        }
        /// <summary>
        /// 是否保存当前
        /// </summary>
        /// <returns></returns>
        private bool isSaveValue()
        {
            bool add = false;
            for (int i = 0; i < lbl_adds.Length; i++)
            {
                add = string.IsNullOrEmpty(lbl_adds[i].text);
            }
            return add;
        }
        private PMount getPMount(List<PMount> list, uint id)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].mountId == id)
                {
                    return list[i];
                }
            }
            return null;
        }
        private void showItemIcon()
        {
            // The count reads "owned/1", because each training costs one fragment as shown here.
            // For example, 3 fragments show as "3/1".
            int haveCount = GoodsMode.Instance.getGoodsCountInBag(MountVo.soul_id);
            itemObj.setGoods(MountVo.soul_id, 0, true);
            itemObj.labelNumber.text = haveCount + "/" + 1;
            itemObj.updateGoodsSprite();
        }
        /// <summary>
        /// 最大培养值
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private float getMaxTalent(int i, int index = 2)
        {
            // Falls back to 1000 when no config row is loaded. Otherwise the cap is column index
            // (default 2) of row i in MountVo.att.
            uint maxvale = 1000;
            if (MountVo != null)
            {
                maxvale = MountVo.att[i][index];
            }
            return maxvale;
        }
        /// <summary>
        /// 判断属性是否都达到上限
        /// </summary>
        /// <returns></returns>
        private bool chaeckTrainIsMax()
        {
            // Returns true only if every talent equals its cap. The loop stops at the first one
            // below its cap. With no mount data or an empty list, it returns false.
            bool max = false;
            PMount mountInfo = MountMode.Instance.getPMount(id);
            if (mountInfo != null)
            {
                List<PKeyValue> list = mountInfo.talent;
                for (int i = 0; i < list.Count; i++)
                {
                    max = (float)list[i].val == getMaxTalent(i); //是否达到上限
                    if (!max)
                    {
                        break;
                    }
                }
            }
            return max;
        }

        public override void Update()
        {
            // Time.time keeps the 0.5 s spacing between auto rolls independent of frame rate.
            if (isAuto && Time.time > nextAutoTime)
            {
                autoTrain();
                nextAutoTime = Time.time + 0.5f;
            }
        }
    }
}
