/*
 * One consumable row that shows an item's name, bonus and bag count and turns presses of its use
 * button into usage callbacks. Releasing within delayTime counts as a tap: it reports one unit
 * through useGoodsProessHandler, then calls useGoodsHandler with the accumulated useNum. A longer
 * hold relies on update(), which the owner must call repeatedly, to report growing batches.
 * updateNum moves each pending batch into useNum and off the shown count. useGoodsHandler gets
 * useNum after release or once the hold ends by itself.
 */
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.tiangong.view
{
    public class TianGongGoodsView : SimpleView
    {
        public UILabel lab_name;
        public UILabel lab_num;
        public UILabel lab_effect;
        public Button btn_use;
        public GameObject goodsItem;

        /// <summary>
        /// Local count that updateNum lowers; resetNum re-reads it from the bag.
        /// </summary>
        public int goodsNum;
        public int useNum;
        public bool btnPressState;
        private float pressTime = 0;
        public UseGoodsProess useGoodsProessHandler;
        public UseGoods useGoodsHandler;
        public SysItemVo sysItemVo;
        public TianGongItemVO vo;

        private float lastTime;
        /// <summary>
        /// Size of the batch last reported through useGoodsProessHandler, held until updateNum
        /// consumes it.
        /// </summary>
        private int currProessUseNum;
        private int useGoodsNumSpeed = 1;

        /// <summary>
        /// Press length in seconds that separates a tap from a hold.
        /// </summary>
        float delayTime = 0.5f;

        protected override void Init()
        {
            lab_name = FindInChild<UILabel>("lab_name");
            lab_num = FindInChild<UILabel>("lab_num");
            lab_effect = FindInChild<UILabel>("lab_effect");
            btn_use = FindInChild<Button>("btn_use");
            btn_use.onPress = OnUseBtnPress;
            goodsItem = FindChild("btn_GoodsItem");
        }

        public void setInfo(uint goodsID, TianGongItemVO vo)
        {
            this.vo = vo;
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsID);
            lab_name.text = sysItemVo.name;
            lab_effect.text = "+" + sysItemVo.value + LanguageManager.GetWord("TianGongGoodsView_100");
            ItemContainer tian = goodsItem.AddMissingComponent<ItemContainer>().initContainer();
            tian.setGoods(goodsID, 0, true);
            tian.updateGoodsSprite();
            goodsNum = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsID);
            lab_num.text = goodsNum.ToString();
            // The button is disabled when the bag holds none of the item.
            btn_use.enabled = goodsNum > 0;
        }

        void OnUseBtnPress(GameObject go, bool state)
        {
            // Repeated events with the same state are ignored. When a press is refused below,
            // btnPressState stays false, so the matching release is ignored here as well.
            if (btnPressState == state) { return; }
            if(goodsNum <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TianGongGoodsView_200"));
                return;
            }
            if (state)
            {
                // A press is refused while the level is at or above the player's level or
                // LEVEL_MAX.
                if(vo.pvo.lvl >= MeVo.instance.Level)
                {
                    MessageManager.Show(LanguageManager.GetWord("TianGongGoodsView_300"));
                    return;
                }
                else if (vo.pvo.lvl >= TianGongMode.LEVEL_MAX)
                {
                    MessageManager.Show(LanguageManager.GetWord("TianGongGoodsView_400"));
                    return;
                }
            }
            btnPressState = state;
            if (state)
            {
                pressTime = Time.realtimeSinceStartup;
                useNum = 0;
            }
            else
            {
                // Tap path: one unit is reported, then useGoodsHandler gets whatever useNum holds
                // at that point.
                if(Time.realtimeSinceStartup - pressTime <= delayTime)
                {
                    currProessUseNum = 1;
                    useGoodsProessHandler(this, currProessUseNum);
                    useGoodsHandler(this, useNum);
                    useNum = 0;
                }
                else
                {
                    useGoodsHandler(this, useNum);
                    useNum = 0;
                }
            }
        }
        public void update()
        {
            if(btnPressState)
            {
                if (goodsNum <= 0)
                {
                    return;
                }
                float currTime = Time.realtimeSinceStartup;
                float lessTime = currTime - pressTime ;
                // Runs only after the tap threshold and at most once every 0.1 s of real time.
                if ( lessTime > delayTime && (currTime - lastTime > 0.1))
                {
                    lastTime = currTime;
                    // Batch size grows with hold time: 1 s gives 1, 2 s gives 2, 4 s gives 3.
                    useGoodsNumSpeed = (int)((lessTime) * 0.5 + 1);
                    currProessUseNum = useGoodsNumSpeed;
                    // When the batch reaches the remaining count, all remaining units are used and
                    // the hold ends. The next update then takes the else branch and flushes
                    // useNum.
                    if (goodsNum <= currProessUseNum)
                    {//保证全部用完
                        currProessUseNum = goodsNum;
                        btnPressState = false;
                        Debug.Log("可以全用完 useGoodsHandler:" + useNum);
                        useGoodsProessHandler(this, currProessUseNum);
                    }
                    else
                    {
                        Debug.Log("useGoodsProessHandler:" + currProessUseNum);
                        useGoodsProessHandler(this, currProessUseNum);
                    }
                }
                
            }
            else
            {
                // Flushes the accumulated count once, then clears it so later calls send nothing.
                if(useNum > 0)
                {
                    useGoodsHandler(this, useNum);
                    useNum = 0;
                }
            }
        }
        //服务器返回时 进行所示的增减
        public void updateNum()
        {
            // Clearing the pending batch afterwards makes a second call add nothing; goodsNum is
            // clamped so the label never goes negative.
            useNum += currProessUseNum;
            goodsNum -= currProessUseNum;
            Debug.Log("currProessUseNum:" + currProessUseNum + " useNum" + useNum + " goodsNum:" + goodsNum);
            currProessUseNum = 0;
            if(goodsNum < 0)
            {
                goodsNum = 0;
            }
            lab_num.text = goodsNum.ToString();
        }

        public void resetNum()
        {
            // Re-reads the bag count and re-applies the button state after the local count has
            // drifted.
            goodsNum = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysItemVo.id);
            lab_num.text = goodsNum.ToString();
            btn_use.enabled = goodsNum > 0;
        }

    }
}
