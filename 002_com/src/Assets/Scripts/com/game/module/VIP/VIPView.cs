/*
 * Shows the VIP panel: the player's VIP level and experience toward the next level, plus a
 * pageable view of any VIP level's benefit text and reward items with a claim button. Init binds
 * the widgets and asks VIPControl for VIP data. Opening the view, and each VIPModel update with
 * code 1, call updateVipInfo, which jumps to the player's level and calls updateVipDescription.
 * That method rebuilds the text list, the four reward slots and the claim state for the page held
 * in currentShownVipLevel, which the arrow buttons step. The public updateAwardState pops up a
 * level's reward items and marks that page claimed if it is still shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game.data;
using com.game.module.effect;
using com.game.manager;
using com.game.utils;
using com.game.module.map;
using com.u3d.bases.display;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.login;
using com.game.sound;
using com.game.module.Mall;
using com.net;
using com.game.Public.Message;
using com.game.consts;





namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPView : BaseView<VIPView>
    {
        public override string url
        {
            get
            {
                return "UI/VIP/VIPView.assetbundle";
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

        /// <summary>
        /// btnPay, btnGet, lbDesc and the slider are bound in Init, so every method below assumes
        /// Init has already run.
        /// </summary>
        private Button btnClose;
        private Button btnPay;
        private UILabel lblBottomVipLevel;
        private UILabel lblRechargeTips;
        private UILabel lblExpProgressValue;

        private UILabel lbDesc;
        private UISlider vipExpSplider;

        private UILabel lblArrowTxtLeft;
        private UILabel lblArrowTxtRight;
        private UILabel lblTopTitleLevel;
        private Button btnLeftArrow;
        private Button btnRightArrow;

        /// <summary>
        /// Its onClick is reassigned on every page change, so it always claims the level shown at
        /// that moment.
        /// </summary>
        public Button btnGet;



        private UIScrollView scrollView;
        /// <summary>
        /// Template label for one description line; extra lines are cloned from it, and
        /// textStartPoint is its original position, used as the top of the list.
        /// </summary>
        private GameObject textObjMode;
        private Vector3 textStartPoint;

        private GameObject leftObj;


        /// <summary>
        /// Four fixed reward slots; a level whose reward string lists more than four goods shows
        /// only the first four.
        /// </summary>
        private ItemContainer[] items;
        /// <summary>
        /// The VIP level whose page is displayed. Async effect loads and updateAwardState compare
        /// against it to drop results for a page the user has left.
        /// </summary>
        private uint currentShownVipLevel = 1;

        /// <summary>
        /// One less than the number of SysVipInfoVo entries, used as the highest level: the right
        /// arrow hides there, and a player whose vip equals it gets the "maxed" progress display.
        /// For example, 11 table entries give vipCount 10.
        /// </summary>
        private int vipCount;

        public VIPView()
        {
            items = new ItemContainer[4];
        }


        protected override void Init()
        {
            btnPay = FindInChild<Button>("vip_exp_panel/btn_join");
            btnPay.onClick = onPayClick;


            lblBottomVipLevel = FindInChild<UILabel>("vip_exp_panel/vip_level");
            lblRechargeTips = FindInChild<UILabel>("vip_exp_panel/recharge_tips");
            lblExpProgressValue = FindInChild<UILabel>("vip_exp_panel/exp_progress_bar/progress_value");

            vipExpSplider = FindInChild<UISlider>("vip_exp_panel/exp_progress_bar");

            lblArrowTxtLeft = FindInChild<UILabel>("btn_left_arrow/left_arrow_txt");
            lblArrowTxtRight = FindInChild<UILabel>("btn_right_arrow/right_arrow_txt");


            lblTopTitleLevel = FindInChild<UILabel>("top_title/vip_level");


            scrollView = FindInChild<UIScrollView>("left/ScrollView");
            textObjMode = FindChild("left/ScrollView/text");
            textStartPoint = textObjMode.transform.localPosition;

            leftObj = FindChild("left");


            for (int i = 0; i<items.Length; ++i)
            {
                // Each slot object under right/ gets an ItemContainer, added only if it is
                // missing, and the initialised container is kept in the matching index.
                items[i] = FindChild("right/item" + i).AddMissingComponent<ItemContainer>().initContainer();

            }


            btnLeftArrow = FindInChild<Button>("btn_left_arrow");
            // The level is changed before re-rendering. updateVipDescription hides the left arrow
            // at level 1 and the right arrow at vipCount, which keeps the page within 1..vipCount.
            btnLeftArrow.onClick = delegate(GameObject go)
            {
                updateVipDescription((byte)--currentShownVipLevel);
            };



            btnRightArrow = FindInChild<Button>("btn_right_arrow");
            btnRightArrow.onClick = delegate(GameObject go)
            {
                updateVipDescription((byte)++currentShownVipLevel);
            };


            btnGet = FindInChild<Button>("right/btn_get");

            lbDesc = FindInChild<UILabel>("right/desc");

            btnClose = FindInChild<Button>("btn_guanbi");
            btnClose.onClick += delegate(GameObject go)
            {
                this.CloseView();
            };

            // Needs the VIP table loaded; an empty table would give -1.
            vipCount = BaseDataMgr.instance.GetDicByType<SysVipInfoVo>().Values.Count - 1;

            Singleton<VIPControl>.Instance.getVipInfo();

            //支付接口未打开时，支付按钮不显示
            btnPay.SetActive(Singleton<LoginMode>.Instance.PaymentOpened);  
        }

        /// <summary>
        /// Runs after the view is shown, so the page always starts at the player's own level rather
        /// than the last one browsed.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            updateVipInfo();
        }


        /// <summary>
        /// Resets the page to the player's current VIP level and renders it; also the update
        /// handler for VIPModel changes.
        /// </summary>
        public void updateVipInfo()
        {

            uint level = Singleton<VIPModel>.Instance.vipLevel;


            // Returns early if called before Init bound the widgets, for example from a model
            // update while the view was never built.
            if (lblBottomVipLevel == null)
            {
                return;
            }
            lblBottomVipLevel.text = level.ToString();
            // At the top level there is no next level to progress toward, so the tips switch to a
            // fixed text and the bar is shown full. updateVipDescription then skips
            // updateVipProgress for the same condition.
            if (MeVo.instance.vip == vipCount)
            {
                lblRechargeTips.text = LanguageManager.GetWord("VIPView_100");
                vipExpSplider.value = 1;
                lblExpProgressValue.text = null;
            }
            // There is no page 0 to browse, so a level-0 player is shown the level 1 page.
            if (level == 0)
            {
                level = 1;
            }
            currentShownVipLevel = level;
            updateVipDescription((byte)level);
        }
        
        /// <summary>
        /// Filters benefit lines by feature availability. If functions 132 and 90 are both open,
        /// every line is kept. Otherwise a line is dropped when its function is closed and the line
        /// contains that function's localized keyword (VIPView_1200 for 132, VIPView_1300 for 90).
        /// Lines that match neither keyword always stay.
        /// </summary>
        private List<string> CheckVipAttrOpen(string[] descs)
        {
            if (GameConfig.isFuncOpen(132)
                && GameConfig.isFuncOpen(90))
            {
                return new List<string>(descs);
            }

            List<string> list = new List<string>();
            for (int i = 0; i < descs.Length; ++i)
            {
                if (!GameConfig.isFuncOpen(132) && descs[i].Contains(LanguageManager.GetWord("VIPView_1200")))
                {
                    continue;
                }
                if (!GameConfig.isFuncOpen(90) && descs[i].Contains(LanguageManager.GetWord("VIPView_1300")))
                {
                    continue;
                }

                list.Add(descs[i]);
            }

            return list;
        }

        /// <summary>
        /// Renders one level page: benefit text, reward slots, claim state, title, arrows and,
        /// below the top level, the progress bar. vipLevel is captured by the load callback and the
        /// claim handler, so each of them refers to the page that started it.
        /// </summary>
        private void updateVipDescription(byte vipLevel)
        {
            SysVipInfoVo data = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);




            // The table text keeps one benefit per line, split on newline characters.
            string[] descArrayStr = data.describe.Split(new char[] { '\n' });


            List<string> descArray = CheckVipAttrOpen(descArrayStr);



            // The true argument includes inactive labels, so labels hidden on an earlier page and
            // clones created earlier (parented under the scroll view inside left) are reused
            // instead of recreated.
            UILabel[] labels = leftObj.GetComponentsInChildren<UILabel>(true);
            Vector3 point = textStartPoint;

            // Runs to the larger of the line count and the label count. Lines without a label get
            // a new clone, and labels without a line are hidden.
            for (int i = 0; i < descArray.Count || i < labels.Length; ++i)
            {
                if (i < descArray.Count)
                {
                    string str = descArray[i];
                    if (!string.IsNullOrEmpty(str))
                    { 
                        UILabel label;
                        if (i < labels.Length)
                        {
                            label = labels[i];
                        }
                        else
                        {
                            label = (UnityEngine.Object.Instantiate(textObjMode) as GameObject).GetComponent<UILabel>();
                            label.transform.parent = scrollView.transform;
                        }

                        label.text = str;
                        label.transform.localPosition = point;
                        label.transform.localScale = Vector3.one;


                        // Each shown label moves the next one down by its own height plus 26.
                        // Example: a 40-high label at y = 0 puts the next at y = -66. Empty lines
                        // hide their label and do not move the point.
                        point.y -= (label.height + 26);
                        label.gameObject.SetActive(true);
                    }
                    else if (i < labels.Length)
                    {
                        labels[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    labels[i].gameObject.SetActive(false);
                }

            }
            // Scrolls back to the top so a new page is not shown at the previous page's scroll
            // offset.
            scrollView.ResetPosition();


            // The reward string becomes a flat array of triples: goods id, count, effect id.
            // Integer division drops an incomplete trailing triple; seven numbers, for example,
            // give two rewards.
            int[] rewards = StringUtils.GetArrayStringToInt(data.reward);
            int count = rewards.Length / 3;
            for (int i = 0; i < items.Length; ++i)
            {
                ItemContainer ic = items[i];

                if (i < count)
                {
                    uint goodsId = (uint)rewards[i * 3];
                    uint effect = (uint)rewards[i * 3 + 2];
                    ic.setGoods(goodsId, 0, true);

                    ic.setItemCount((uint)rewards[i * 3 + 1], true);
                    ic.updateGoodsSprite();
                    ic.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    ic.gameObject.SetActive(true);
                    UILabel nameLabel = NGUITools.FindInChild<UILabel>(ic.gameObject, "name");
                    string name;
                    Color color;
                    // If no name and colour can be resolved for the goods id, the whole slot is
                    // hidden and its effect step is skipped.
                    if (GoodsConst.GetNameColor(goodsId, out name, out color))
                    {
                        nameLabel.text = name;
                        nameLabel.color = color;
                    }                    
                    else 
                    {
                        items[i].gameObject.SetActive(false);
                        continue;
                    }

                    // Any effect left from an earlier page is hidden at once, so a slot never
                    // shows the wrong effect while the new one loads.
                    GameObject effect1 = NGUITools.FindChild(ic.gameObject, "effect");
                    if (effect1 != null)
                    {
                        effect1.SetActive(false);
                    }


                    if (effect > 0)
                    {

                        string url = UrlUtils.GetUIEffectUrl(effect.ToString());
                        // The effect prefab loads asynchronously; ic is declared inside the loop,
                        // so each callback targets its own slot.
                        AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject obj1) =>
                        {
                            // The user may have paged away before the load finished; in that case
                            // nothing is attached.
                            if (currentShownVipLevel != vipLevel)
                            {
                                return;
                            }
                            // Looked up again because the slot's children may have changed while
                            // loading; the old effect is destroyed so at most one remains.
                            effect1 = NGUITools.FindChild(ic.gameObject, "effect");

                            if (effect1 != null)
                            {
                                effect1.SetActive(false);
                                UnityEngine.Object.Destroy(effect1);
                            }
                            if (obj1 != null)
                            {
                                GameObject effectObj = UnityEngine.Object.Instantiate(obj1) as GameObject;
                                CommonEffectControler.DoGameObject(effectObj, url);
                                effectObj.SetActive(false);

                                // The fixed name lets the next page find and replace this effect.
                                effectObj.name = "effect";

                                // The prefab's own scale is saved before reparenting and written
                                // back as the local scale afterwards.
                                Vector3 scale = effectObj.transform.localScale;

                                effectObj.transform.parent = ic.transform;
                                effectObj.transform.localPosition = Vector3.zero;
                                effectObj.transform.localScale = scale;
                                effectObj.transform.localEulerAngles = Vector3.zero;

                                

                                effectObj.SetActive(true);
                            }
                        }
                        , null, true, true);
                    }
                }
                else
                {
                    ic.gameObject.SetActive(false);
                }
            }


            btnGet.onClick = delegate(GameObject obj)
            {
                Singleton<VIPControl>.Instance.getReward(vipLevel);
            };

            // A level can be claimed only if it is not in the claimed set and does not exceed the
            // player's VIP level. Example: a VIP 3 player viewing level 5 sees the red "VIP5"
            // text, and viewing an unclaimed level 2 sees the button.
            bool isAlreadyGot = Singleton<VIPModel>.Instance.awardState.Contains(vipLevel);
            bool isGettable = !isAlreadyGot && (vipLevel <= MeVo.instance.vip);

            btnGet.SetActive(isGettable);
            lbDesc.SetActive(!isGettable);

            if (!isGettable)
            {
                if (isAlreadyGot)
                {
                    lbDesc.text = LanguageManager.GetWord("VIPView_200");
                    lbDesc.color = Color.yellow;
                }
                else
                {
                    lbDesc.text = "VIP" + vipLevel + LanguageManager.GetWord("VIPView_300");
                    lbDesc.color = Color.red;
                }
            }
            


            lblTopTitleLevel.text = "VIP" + vipLevel.ToString() + LanguageManager.GetWord("VIPView_400");

            if (vipLevel > 1)
            {
                btnLeftArrow.SetActive(true);
                lblArrowTxtLeft.text = "VIP" + (vipLevel - 1).ToString() + LanguageManager.GetWord("VIPView_500");
            }
            else 
            {
                btnLeftArrow.SetActive(false);
            }
            if (vipLevel < vipCount)
            {
                btnRightArrow.SetActive(true);
                lblArrowTxtRight.text = "VIP" + (vipLevel + 1).ToString() + LanguageManager.GetWord("VIPView_600");
            }
            else 
            {
                btnRightArrow.SetActive(false);
            }



            // updateCallback runs at most once, on the first render that leaves the claim button
            // visible, and is then cleared.
            if (btnGet.active && updateCallback != null)
            {
                updateCallback();
                updateCallback = null;

            }


            if (MeVo.instance.vip != vipCount)
            {
                updateVipProgress(vipLevel);
            }

        }

        /// <summary>
        /// Lists every reward of vipLevel in the new-items alert, titles it and completes it. Then,
        /// only if that level's page is still shown, replaces the claim button with the claimed
        /// text.
        /// </summary>
        public void updateAwardState(byte vipLevel)
        {

            SysVipInfoVo data = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);

            int[] rewards = StringUtils.GetArrayStringToInt(data.reward);
            int count = rewards.Length / 3;
            // Each reward triple contributes its goods id and count; the effect id is not used
            // here.
            for (int i = 0; i < count; ++i)
            {
                uint goodsId = (uint)rewards[i * 3];
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(goodsId, (uint)rewards[i * 3 + 1]);

                string name;
                if (GoodsConst.IsEquip(goodsId))
                {
                    SysEquipVo ev = BaseDataMgr.instance.getEquipVo(goodsId);
                    name = ev.name;
                }
                else 
                {
                    SysItemVo item = BaseDataMgr.instance.getGoodsVo(goodsId);
                    name = item.name; 
                }
            }

            Singleton<CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("VIPView_700"));
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();

            // The alert is shown in any case, but the page widgets belong to whatever level is
            // shown now, so they are left alone for another level.
            if (currentShownVipLevel != vipLevel)
            {
                return;
            }

            //改变VIP等级奖励显示状态
            btnGet.SetActive(false);
            lbDesc.SetActive(true);
            lbDesc.text = LanguageManager.GetWord("VIPView_800");
            lbDesc.color = Color.yellow;
        }

        private void onPayClick(GameObject go)
        {
            // Every open view is closed before the mall opens.
            ViewManager.CloseAllView();
            Singleton<MallMainView>.Instance.OpenView();
        }


        /// <summary>
        /// Paired with CancelUpdateHandler so the handler does not stay subscribed to the model
        /// singleton after the view stops listening.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<VIPModel>.Instance.dataUpdated += updateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<VIPModel>.Instance.dataUpdated -= updateHandler;
        }

        public void updateHandler(object sender, int code)
        {
            // Only code 1 triggers a re-render, which also resets the page to the player's level.
            if (code == 1)
            {
                updateVipInfo();
            }
        }

        /// <summary>
        /// Fills the progress bar and tips with the player's experience against a target level's
        /// threshold. If the page is at or below the player's level, the target becomes the next
        /// level; a higher page is used as it stands.
        /// </summary>
        private void updateVipProgress(byte vipLevel)
        {
            uint exp = Singleton<VIPModel>.Instance.exp;
            uint level = Singleton<VIPModel>.Instance.vipLevel;
            if (vipLevel <= level)
            {
                vipLevel = (byte)(level + 1);
            }

            SysVipInfoVo data = BaseDataMgr.instance.GetVIPInfoVo(vipLevel);

            // Example: at level 3 with 500 exp and a target threshold of 1000, leftExp is 500,
            // progress is 0.5 and the bar text is "500/1000".
            uint leftExp = (uint)(data.exp - exp);
            uint equalRMB = leftExp;


            float progress = ((float)exp) / data.exp;

            // The remaining amount is wrapped in an NGUI colour tag, and the target level number
            // is appended after the last localized phrase.
            lblRechargeTips.text = LanguageManager.GetWord("VIPView_900")
                + string.Format("[03cc04]{0}[-]", equalRMB)
                + LanguageManager.GetWord("VIPView_1100") + vipLevel;
            vipExpSplider.value = progress;
            lblExpProgressValue.text = string.Format("{0}/{1}", exp, data.exp);
        }

        public override void OpenView()
        {
            base.OpenView();
        }
    }
}
