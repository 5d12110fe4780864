/*
 * Drives one row of the timed exchange list, showing up to four cost items, a reward item, the
 * remaining time and a quantity the player can pick. SetExchangeInfo fills the row from a
 * PExchange and calls ShowNumInfo, which compares holdings against cost times quantity, sets
 * maxNum and enables or greys out the exchange button. Update must be called every frame by the
 * owning view: it counts the time down and repeats quantity steps while a step button is held.
 * Init must run before any other call, since every widget reference is looked up there.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Exchange
{
    /// <summary>
    /// Keeps no link to its view; the owner passes in the row object, feeds it data and ticks it.
    /// </summary>
    public class ActExchangeItem
    {
        public GameObject obj;
        public PExchange exchangeInfo;
        private UILabel labName;
        private UILabel labTime;
        private UIInput inpNum;
        private Button btnExchange;
        private Button btnNext;
        private Button btnPre;

        private List<GameObject> jiahaoObjs;
        private List<ItemContainer> sourceItems;
        private List<UILabel> labNums;
        private ItemContainer destItem;
        private UILabel labDestNum;
        private GameObject dengyuObj;

        public void Init(GameObject obj)
        {
            this.obj = obj;
            obj.SetActive(false);
            initView();
        }

        private bool pressNext;
        private bool pressPre;
        /// <summary>
        /// Largest quantity the holdings allow, recomputed by ShowNumInfo; the input and step
        /// buttons clamp to 1..maxNum.
        /// </summary>
        private int maxNum;
        /// <summary>
        /// Seconds left in the exchange window, seeded from the server countdown and decremented
        /// locally.
        /// </summary>
        private uint remainSecond;

        /// <summary>
        /// Time of the last auto-repeat step while a step button is held.
        /// </summary>
        private float lastAddTime;
        /// <summary>
        /// Time of the last one-second countdown tick.
        /// </summary>
        private float lastTime;

        /// <summary>
        /// Layout positions of the equals sign and reward item, saved so each SetExchangeInfo can
        /// restore them before it shifts them left.
        /// </summary>
        private Vector3 dengyuPos;
        private Vector3 destPos;
        private Vector3 labDestPos;

        public void Update()
        {
            if (obj.activeSelf == false)
            {
                return;
            }

            // Steps down by the whole seconds of Time.time that have passed, keeping the
            // remainder for the next tick.
            if (remainSecond > 0)
            {
                if (Time.time - lastTime >= 1)
                {
                    uint steps = (uint) (Time.time - lastTime);
                    remainSecond = steps >= remainSecond ? 0 : remainSecond - steps;
                    lastTime += steps;
                    SetTime();
                }
            }

            if (pressNext || pressPre)
            {
                // While a step button is held the quantity changes every 0.3 seconds; the press
                // handler sets lastAddTime to the press time, so the first repeat comes 0.3
                // seconds after the click's own step.
                if (Time.time - lastAddTime > 0.3f)
                {
                    lastAddTime = Time.time;
                    int add = pressNext ? 1 : -1;
                    addInpNum(add);
                }
            }
        }

        /// <summary>
        /// A step that would leave 1..maxNum is ignored rather than clamped; for example, with
        /// maxNum 3 and the input at 3, a +1 leaves it at 3.
        /// </summary>
        private void addInpNum(int add)
        {
            var num = int.Parse(inpNum.value);
            num += add;
            if (num > 0 && num <= maxNum)
            {
                inpNum.value = num.ToString();
                // Recomputes colours and button state for the new quantity without resetting the
                // input to maxNum.
                ShowNumInfo(false);
            }
        }

        private void SetTime()
        {
            labTime.text = TimeUtil.GetTimeDdHhmmss((int) remainSecond);
        }

        private void initView()
        {
            btnExchange = NGUITools.FindInChild<Button>(obj, "btn_exchange");
            btnNext = NGUITools.FindInChild<Button>(obj, "btn_next");
            btnPre = NGUITools.FindInChild<Button>(obj, "btn_prev");

            labName = NGUITools.FindInChild<UILabel>(obj, "name");
            labTime = NGUITools.FindInChild<UILabel>(obj, "time");
            inpNum = NGUITools.FindInChild<UIInput>(obj, "inp_exchnum");
            // Starts at 1 so the int.Parse calls in ShowNumInfo and addInpNum have a number to
            // read before any data arrives.
            inpNum.value = "1";
            labDestNum = NGUITools.FindInChild<UILabel>(obj, "numdest");
            labDestPos = labDestNum.transform.localPosition;

            jiahaoObjs = new List<GameObject>();
            // Three plus-sign objects sit between the four cost slots; jiahaoObjs[i - 1] is the
            // sign before slot i.
            for (int i = 1; i <= 3; i++)
            {
                jiahaoObjs.Add(NGUITools.FindChild(obj, "jaihao" + i));
            }

            sourceItems = new List<ItemContainer>();
            labNums = new List<UILabel>();
            for (int i = 1; i <= 4; i++)
            {
                var sourceObj= NGUITools.FindChild(obj, "source" + i);
                ItemContainer source = NGUITools.AddMissingComponent<ItemContainer>(sourceObj);
                source.initContainer();
                source.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                sourceItems.Add(source);
                labNums.Add(NGUITools.FindInChild<UILabel>(obj, "num" + i));
            }

            GameObject destObj = NGUITools.FindChild(obj, "dest");
            destPos = destObj.transform.localPosition;
            destItem = NGUITools.AddMissingComponent<ItemContainer>(destObj);
            destItem.initContainer();
            destItem.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

            dengyuObj = NGUITools.FindChild(obj, "dengyu");
            dengyuPos = dengyuObj.transform.localPosition;

            btnExchange.onClick = ExchangeOnClick;
            btnNext.onClick = NextOnClick;
            btnPre.onClick = PreOnClick;

            btnNext.onPress = (go, state) =>
            {
                pressNext = state;
                lastAddTime = state ? Time.time : 0;
            };

            btnPre.onPress = (go, state) =>
            {
                pressPre = state;
                lastAddTime = 0;
                lastAddTime = state ? Time.time : 0;
            };
            inpNum.onChange.Add(new EventDelegate(OnInpNumChange));

            SetTime();
        }

        /// <summary>
        /// Reacts to typed input: text that is not a number, or is below 1, becomes 1, and anything
        /// above maxNum becomes maxNum.
        /// </summary>
        private void OnInpNumChange()
        {
            int num;
            if (int.TryParse(inpNum.value, out num) == false)
            {
                inpNum.value = "1";
                return;
            }

            if (num < 1)
            {
                inpNum.value = "1";
            }
            else if (num > maxNum)
            {
                inpNum.value = maxNum.ToString();
            }
        }

        /// <summary>
        /// A null info hides the row; the view uses this for rows it has no data for.
        /// </summary>
        public void SetExchangeInfo(PExchange info)
        {
            exchangeInfo = info;

            if (info == null)
            {
                obj.SetActive(false);
                return;
            }

            obj.SetActive(true);

            remainSecond = exchangeInfo.countdown;
            lastTime = Time.time;
            SetTime();

            labName.text = exchangeInfo.name;
            Singleton<ItemManager>.Instance.InitItem(destItem, exchangeInfo.goodsId, ItemType.BaseGoods);
            destItem.setGoods(exchangeInfo.goodsId, 0, true);
            destItem.transform.localPosition = destPos;
            labDestNum.transform.localPosition = labDestPos;
            dengyuObj.transform.localPosition = dengyuPos;

            // The first unused cost slot takes the reward: the reward item, its count label and
            // the equals sign move to that slot, its count label and the plus sign before it. With
            // two costs, slot index 2 is the first empty one, so the reward sits where source3 is
            // and the equals sign where jaihao2 is.
            bool firstEmpty = true;
            for (int i = 0; i < 4; i++)
            {
                if (i < exchangeInfo.costList.Count)
                {
                    sourceItems[i].SetActive(true);
                    NGUITools.SetActive(labNums[i], true);
                    Singleton<ItemManager>.Instance.InitItem(sourceItems[i], exchangeInfo.costList[i].key,
                        ItemType.BaseGoods);
                    sourceItems[i].setGoods(exchangeInfo.costList[i].key, 0, true);


                    if (i > 0)
                    {
                        jiahaoObjs[i - 1].SetActive(true);
                    }
                }
                else
                {
                    sourceItems[i].SetActive(false);
                    NGUITools.SetActive(labNums[i], false);
                    if (i > 0)
                    {
                        jiahaoObjs[i - 1].SetActive(false);
                    }

                    if (firstEmpty)
                    {
                        firstEmpty = false;
                        destItem.transform.localPosition = sourceItems[i].transform.localPosition;
                        labDestNum.transform.localPosition = labNums[i].transform.localPosition;
                        if (i > 0)
                        {
                            dengyuObj.transform.localPosition = jiahaoObjs[i - 1].transform.localPosition;
                        }
                    }
                }
            }
            // true makes ShowNumInfo preset the quantity to the most the player can afford.
            ShowNumInfo(true);
        }


        /// <summary>
        /// Reads the current quantity first, so the button state reflects that value, then
        /// recomputes maxNum over all costs as the minimum of holding divided by unit cost, each at
        /// least 1. Example: costs 5 (holding 23) and 2 (holding 1) give 4 and 0 raised to 1, so
        /// maxNum is 1.
        /// </summary>
        public void ShowNumInfo(bool bSetNum)
        {
            var exchangeNum = int.Parse(inpNum.value);
            btnExchange.label.color = Color.white;
            NGUITools.SetButtonEnabled(btnExchange, true);

            // Sentinel that stays only if costList has no entries; it is then turned into 1 below.
            maxNum = 999999999;
            for (int i = 0; i < 4; i++)
            {
                if (i < exchangeInfo.costList.Count)
                {
                    int hasNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(exchangeInfo.costList[i].key);
                    int costNum = (int) exchangeInfo.costList[i].val*exchangeNum;

                    // For cost key 900001u the holding is read from MeVo.instance.diamond, and for
                    // 900002u from MeVo.instance.gold, instead of the bag; these labels show just
                    // the unit cost, while bag items show holding/unit cost.
                    if (exchangeInfo.costList[i].key == 900001u)
                    {
                        hasNum = (int) MeVo.instance.diamond;
                        labNums[i].text = exchangeInfo.costList[i].val.ToString();
                    }
                    else if (exchangeInfo.costList[i].key == 900002u)
                    {
                        hasNum = (int) MeVo.instance.gold;
                        labNums[i].text = exchangeInfo.costList[i].val.ToString();
                    }
                    else
                    {
                        labNums[i].text = hasNum + "/" + exchangeInfo.costList[i].val;
                    }
                    int num = (int) (hasNum/exchangeInfo.costList[i].val);
                    num = num > 0 ? num : 1;
                    maxNum = Mathf.Min(maxNum, num);

                    // Colour and button compare against the cost for the whole chosen quantity,
                    // not a single unit.
                    labNums[i].color = hasNum >= costNum ? Color.white : Color.red;

                    if (hasNum < costNum)
                    {
                        btnExchange.label.color = Color.gray;
                        NGUITools.SetButtonEnabled(btnExchange, false);
                    }
                }
            }

            labDestNum.text = exchangeInfo.num.ToString();

            if (maxNum == 999999999)
            {
                maxNum = 1;
            }

            // The request carries a ushort count, so the quantity stays within its range.
            maxNum = Mathf.Min(maxNum, ushort.MaxValue);

            // After presetting the input to maxNum, a second pass with false recolours for that
            // quantity; the false keeps it from recursing again.
            if (bSetNum)
            {
                inpNum.value = maxNum.ToString();
                ShowNumInfo(false);
            }
        }

        /// <summary>
        /// Asks for confirmation with the reward's colour, name and the chosen quantity; only on OK
        /// is the waiting view opened and the request sent. ExchangeControl closes the waiting view
        /// when the reply comes back.
        /// </summary>
        private void ExchangeOnClick(GameObject go)
        {
            string name;
            string color;
            GoodsConst.GetNameColor(exchangeInfo.goodsId, out name, out color);

            var sb =
                LanguageManager.GetWord("ActExchangeItem_100") + color + name + " X " + inpNum.value + "[-] ？";

            ConfirmMgr.Instance.ShowOkCancelAlert(sb, "OK_CANCEL", () =>
            {
                Singleton<WaitingView>.Instance.DelayOpenView(btnExchange);
                // Parsed as ushort because DoExchange and the request carry a ushort count.
                var num = ushort.Parse(inpNum.value);
                Singleton<ExchangeMode>.Instance.DoExchange(exchangeInfo.id, num);
            });
        }

        private void NextOnClick(GameObject go)
        {
            addInpNum(1);
        }

        private void PreOnClick(GameObject go)
        {
            addInpNum(-1);
        }
    }
}
