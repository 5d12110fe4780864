/*
 * Shows a resource draw panel with a ring of reward cells, up to four trap models with their maps,
 * and a draw button. Opening the view, or a code 0 update from ResourceFightMode, refills the
 * rewards, models and count label from InfoVo. Clicking Draw asks ResourceFightControl for a draw,
 * and the code 1 update brings back the result list. The first entry of that list picks a target
 * cell, and a 0.05 s timer moves a highlight frame around the cells: fast for COUNT ticks, then
 * slowing until it stops on the target. endEffect then hands the result to the items alert.
 */
using com.game.manager;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.utils;
using PCustomDataType;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.autoroad;
using com.game.vo;

namespace Assets.Scripts.com.game.module.ResourceFight
{
    class ResourceFightView : BaseView<ResourceFightView>
    {
        public override string url
        {
            get
            {
                return "UI/ResourceFight/ResourceFightView.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override int panelID
        {
            get
            {
                return 171;
            }
        }

        /// <summary>
        /// Ticks of full-speed spinning that must pass before the frame may start slowing down.
        /// </summary>
        private const byte COUNT = 50;
        /// <summary>
        /// Number of slowed steps the frame takes before it may stop; the slow-down start cell is
        /// chosen this many cells before the target.
        /// </summary>
        private const byte COUNT_SLOW = 8;
        /// <summary>
        /// Total wait budget that drawSlow divides across the slow-down; a larger value makes the
        /// ending slower.
        /// </summary>
        private const float DEFAULT_SLOW_PARAM = 8f;

        /// <summary>
        /// Reward cells in the child order of "items"; index, indexTarget and indexSlow are
        /// positions in this list.
        /// </summary>
        private List<ItemContainer> listItems = new List<ItemContainer>();
        /// <summary>
        /// One map id list per required trap, in the same order as trapIds and models. Clicking
        /// model slot i travels to the first map of entry i, so each list needs at least one id.
        /// </summary>
        private List<List<uint>> listMapIds = new List<List<uint>>();




        private Transform tfFrame;
        private Button btnDraw;
        private bool isDrawing;

        /// <summary>
        /// Slots are fixed at four, so updateResource can fill at most four required entries.
        /// </summary>
        private uint[] trapIds = new uint[4];
        private Transform[] models = new Transform[4];
        private UILabel[] names = new UILabel[4];
        private UILabel labelItemCount;
        private List<TrapDisplay> listTrap = new List<TrapDisplay>();
        /// <summary>
        /// Original shader per trap id, captured when the model loads and before any greying.
        /// </summary>
        private Dictionary<uint, Shader> dicShader = new Dictionary<uint, Shader>();
        /// <summary>
        /// Material of each loaded trap model, keyed by trap id; greying swaps its shader in place.
        /// </summary>
        private Dictionary<uint, Material> dicMaterial = new Dictionary<uint, Material>();
        protected override void Init()
        {
            // Cells are looked up by child name "0", "1", ..., so the children of "items" must be
            // named by their index.
            int childCount = FindChild("items").transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/" + i));
                container.initContainer();
                listItems.Add(container);
            }

            for (int i = 0; i < trapIds.Length; i++)
            {
                UIWidgetContainer wc = this.FindInChild<UIWidgetContainer>(i.ToString());
                // Each slot widget is named by its index, so parsing o.name gives its listMapIds
                // entry; auto-travel to that entry's first map starts, then every view closes.
                wc.onClick = delegate(GameObject o)
                {
                    AutoRoad.intance.moveTo(new RunPathVo(listMapIds[byte.Parse(o.name)][0], 0, 0, string.Empty, "n"), null);
                    ViewManager.CloseAllView();
                };
                models[i] = this.FindInChild<Transform>("model" + i);
                names[i] = models[i].FindChild("name").GetComponent<UILabel>();

            }
            tfFrame = this.FindInChild<Transform>("frame");
            tfFrame.gameObject.SetActive(false);

            btnDraw = this.FindInChild<Button>("btnDraw");
            btnDraw.onClick = onDraw;

            labelItemCount = this.FindInChild<UILabel>("itemCount");

            this.FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                this.CloseView();
            };

            // Fetches the gray atlas; its grayMaterial shader is what trapLoadCallBack and
            // setCollectModelShaderGrey put on the models.
            Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon_Gray");

            UIWidgetContainer btnRule = this.FindInChild<UIWidgetContainer>("rule");
            btnRule.onClick = delegate(GameObject o)
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(panelID,null);
            };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ResourceFightMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam+=dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ResourceFightMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ResourceFightMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        /// <summary>
        /// Code 1 carries the draw result as param. It starts the spin, greys all loaded models
        /// after a resource draw, and refreshes the count label.
        /// </summary>
        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<ResourceFightMode>.Instance)
            {
                if (code == 1)
                {
                    draw(param as List<PKeyValue>);
                    if (Singleton<ResourceFightMode>.Instance.drawType == ResourceFightMode.DrawType.Resource)
                    {
                        setCollectModelShaderGrey();
                    }
                    setItemCountTip();
                }
            }
        }

        /// <summary>
        /// Code 0 means InfoVo changed, so the whole panel is rebuilt; other senders and codes are
        /// ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ResourceFightMode>.Instance)
            {
                if(code == 0)
                {
                    updateInfo();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo();
        }

        /// <summary>
        /// Builds the hover text for slot index: the trap name, the first language word, each map
        /// name followed by a space, then the second word. It is registered on the slot widget and
        /// needs trapIds and listMapIds filled for that index.
        /// </summary>
        private void showTextTips(UIWidgetContainer wc,int index)
        {
           uint trapId = trapIds[index];
           List<uint> list_mapId = listMapIds[index];
           SysTrapVo vo = BaseDataMgr.instance.GetDataById<SysTrapVo>(trapId);
           string mapNames = string.Empty;
           foreach (uint mapId in list_mapId)
           {
               SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
               mapNames = mapNames + mapVo.name+" ";
           }
           string str = vo.name + LanguageManager.GetWord("ResourceFightView_100")+mapNames+LanguageManager.GetWord("ResourceFightView_200");
           Singleton<Com.Game.Module.Tips.TipsManager>.Instance.registTextTips(wc, str, Com.Game.Module.Tips.PopupRule.A_AutoRule);
        }

        private void onShowTips(GameObject go, bool state)
        {
            if(state)
            {
                Singleton<Assets.Scripts.com.game.module.Tips.TextTipsView>.Instance.CloseView();
            }
            else
            {
                Singleton<Assets.Scripts.com.game.module.Tips.TextTipsView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// While a spin runs, the button jumps straight into the slow-down instead of starting a
        /// new draw. Otherwise, at vip 6 or above, holding all items draws with resources, and
        /// missing some asks for confirmation and then draws with money. Below vip 6 a draw needs
        /// both a remaining count and all items, with an alert or message for each failure.
        /// </summary>
        private void onDraw(GameObject go)
        {
            if(isDrawing)
            {
                drawSlow();
            }
            else
            {
                if (MeVo.instance.vip >= 6)
                {
                    if (Singleton<ResourceFightMode>.Instance.HasAllItem())
                    {
                        Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id, ResourceFightMode.DrawType.Resource);
                    }
                    else
                    {
                        global::com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("ResourceFightView_300"), "RESOURCE_FIGHT", delegate()
                        {
                            Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id, ResourceFightMode.DrawType.Money);
                        });
                    }
                }
                else
                {
                    if (Singleton<ResourceFightMode>.Instance.HasCount())
                    {
                        if (Singleton<ResourceFightMode>.Instance.HasAllItem())
                        {
                            Singleton<ResourceFightControl>.Instance.Draw(Singleton<ResourceFightMode>.Instance.InfoVo.id, ResourceFightMode.DrawType.Resource);
                        }
                        else
                        {
                            global::com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ResourceFightView_400"));
                        }
                    }
                    else
                    {
                        global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ResourceFightView_500"));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the panel from InfoVo: reward cells, required trap models and the count label.
        /// </summary>
        private void updateInfo()
        {
            PResourceRob vo = Singleton<ResourceFightMode>.Instance.InfoVo;
            updateReward(vo.reward);
            updateResource(vo.needResource);
            setItemCountTip();
        }

        private void setItemCountTip()
        {
            if (Singleton<ResourceFightMode>.Instance.HasCount())
            {
                labelItemCount.text = LanguageManager.GetWord("ResourceFightView_600");
            }
            else
            {
                labelItemCount.text = LanguageManager.GetWord("ResourceFightView_700");
            }
        }

        /// <summary>
        /// Disposes the previous models and clears the caches first, so repeated refreshes do not
        /// stack models. For each required entry i it stores the map list and builds a TrapVo from
        /// the key. It then parents a new TrapDisplay under slot i at scale 80 and sets the tooltip
        /// and name.
        /// </summary>
        private void updateResource(List<PKeyList> resourceNeed)
        {
            foreach (TrapDisplay oldDisplay in listTrap)
            {
                oldDisplay.Dispose();
            }
            listTrap.Clear();
            dicMaterial.Clear();
            dicShader.Clear();
            listMapIds.Clear();
            for (int i = 0; i < resourceNeed.Count; i++)
            {
                PKeyList pkeyList = resourceNeed[i];
                listMapIds.Add(pkeyList.list);
                TrapVo vo = new TrapVo();
                trapIds[i] = pkeyList.key;
                vo.TrapId = pkeyList.key;
                vo.NeedControlScript = false;
                vo.Type = 501;
                // Cloth and material paths are built from the trap config's res and print fields.
                vo.ClothUrl = "Model/Monster/"+vo.SysTrapVo.res+"/Model/BIP.assetbundle";
                vo.Mapping = "Model/Monster/" + vo.SysTrapVo.res + "/FBX/Materials/" + vo.SysTrapVo.print + ".assetbundle";
                // Positioning, layer and greying run in trapLoadCallBack once the model exists.
                vo.ModelLoadCallBack = trapLoadCallBack;
                TrapDisplay display = new TrapDisplay();
                display.GoBase.transform.parent = models[i];
                display.GoBase.transform.localScale = new Vector3(80, 80, 80);

                display.SetVo(vo);
                listTrap.Add(display);
                showTextTips(models[i].GetComponent<UIWidgetContainer>(), i);
                names[i].text = vo.SysTrapVo.name;
            }
        }

        /// <summary>
        /// Places the loaded model 50 units down in its slot, moves it to the Viewport layer and
        /// turns off its collider. It then caches the material of the first child's
        /// SkinnedMeshRenderer together with that material's original shader.
        /// </summary>
        private void trapLoadCallBack(BaseDisplay obj)
        {
            obj.GoBase.transform.localPosition = new Vector3(0, -50, 0);
            NGUITools.SetLayer(obj.GoBase, LayerMask.NameToLayer("Viewport"));
            (obj.GoCloth.GetComponent<BoxCollider>()).enabled = false;
            uint trapId = (obj.GetVo() as TrapVo).TrapId;
            dicMaterial[trapId] = obj.GoCloth.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material;
            dicShader[trapId] = dicMaterial[trapId].shader;

            // List.Find returns 0 for uint when nothing matches, so a trap id missing from
            // InfoVo.resources gets the gray shader.
            if (Singleton<ResourceFightMode>.Instance.InfoVo.resources.Find(e => e == trapId) == 0)
            {
                dicMaterial[trapId].shader = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon_Gray").grayMaterial.shader;;
            }
        }

        /// <summary>
        /// Greys every model whose material is already cached; a model still loading is greyed
        /// later only if its id is missing from resources.
        /// </summary>
        private void setCollectModelShaderGrey()
        {
            foreach (var value in dicMaterial)
            {
                value.Value.shader = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon_Gray").grayMaterial.shader;
            }
        }

        /// <summary>
        /// Walks the cells from last to first and reads list[i], so the reward list needs at least
        /// as many entries as there are cells.
        /// </summary>
        private void updateReward(List<PKeyValue> list)
        {
            for (int i = listItems.Count - 1; i >= 0;--i )
            {
                listItems[i].setGoods(list[i].key, 0, true);
                listItems[i].setItemCount(list[i].val, true, false);
                listItems[i].updateGoodsSprite();
            }
        }

        /// <summary>
        /// Disposes the models and empties all caches; listItems is emptied too, and only Init adds
        /// cells to it.
        /// </summary>
        public override void Clear()
        {
            listItems.Clear();

            foreach (TrapDisplay display in listTrap)
            {
                display.Dispose();
            }
            listTrap.Clear();
            dicMaterial.Clear();
            dicShader.Clear();
            listMapIds.Clear();
        }

        /// <summary>
        /// Closing mid-spin finishes the draw at once: endEffect reports it over and shows the
        /// stored result.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            endEffect();
        }

        /// <summary>
        /// Result of the latest draw, kept until endEffect hands it to the items alert; a result
        /// that matched no cell is still shown then.
        /// </summary>
        private List<PKeyValue> list;
        /// <summary>
        /// Stores the result, then looks for the cell whose goods id and count equal the first
        /// entry. On a match it resets the spin counters and sets indexSlow, the cell COUNT_SLOW
        /// steps before the target, wrapping through the list. With 12 cells and target 3,
        /// ceil(8/12) = 1, so indexSlow = 12*1 + (3-8) = 7, and eight steps from 7 land on 3.
        /// Target 10 gives indexSlow 2. With no match the frame stays hidden and no timer starts.
        /// </summary>
        private void draw(List<PKeyValue> list)
        {
            this.list = list;
            if (list.Count <= 0)
            {
                return;
            }
            setDrawing(true);
            PKeyValue value = list[0];
            bool isFind = false;
            for (int i = 0; i < listItems.Count; i++)
            {
                ItemContainer container = listItems[i];
                if (container.GoodsId == value.key && container.itemCount() == value.val)
                {
                    indexTarget = (byte)i;
                    times = 0;
                    timeSlowSkip = 0;
                    timeSlow = 0;
                    isBeginSlow = false;
                    isEnd = false;
                    if (indexTarget >= COUNT_SLOW)
                    {
                        indexSlow = (byte)(indexTarget - COUNT_SLOW);
                    }
                    else
                    {
                        double count = System.Math.Ceiling(COUNT_SLOW * 1.0 / listItems.Count);
                        indexSlow = (byte)(listItems.Count * count + (indexTarget - COUNT_SLOW));
                    }
                    isFind = true;
                    break;
                }
            }

            if (isFind)
            {
                tfFrame.gameObject.SetActive(true);
                // Calls resourceFightDrawEffect every 0.05 s with a very large repeat count, so it
                // keeps ticking until the effect ends.
                vp_Timer.In(0.05f, resourceFightDrawEffect, 1000000000);
            }
        }

        /// <summary>
        /// Cell the frame must stop on.
        /// </summary>
        private byte indexTarget;
        /// <summary>
        /// Cell where slowing begins, once COUNT ticks have passed.
        /// </summary>
        private byte indexSlow;

        /// <summary>
        /// Ticks since the draw started, counted on every tick, including the waiting ones.
        /// </summary>
        private byte times;
        /// <summary>
        /// Cell the frame is on. draw does not reset it, so each spin starts where the last one
        /// stopped.
        /// </summary>
        private byte index;
        private bool isBeginSlow;
        /// <summary>
        /// Ticks waited since the last slowed step.
        /// </summary>
        private byte timeSlowSkip;
        /// <summary>
        /// Steps taken since slowing began.
        /// </summary>
        private byte timeSlow;
        /// <summary>
        /// Amount added to slow after each slowed step.
        /// </summary>
        private float intervalSlow;
        private bool isEnd;
        /// <summary>
        /// Ticks to wait before the next slowed step.
        /// </summary>
        private float slow;

        /// <summary>
        ///  环境抽奖动画特效
        /// </summary>
        private void resourceFightDrawEffect()
        {
            // One timer tick. The tick after isEnd is set runs endEffect. While slowing, a step
            // only happens once timeSlowSkip reaches slow, so each step waits ceil(slow) ticks and
            // the waits grow as slow rises. Before slowing, every tick moves one cell.
            if (isEnd)
            {
                endEffect();
                return;
            }
            times++;
            if (isBeginSlow)
            {
                if (timeSlowSkip < slow)
                {
                    timeSlowSkip++;
                    return;
                }
                timeSlow++;
            }

            index++;
            index %= (byte)listItems.Count;

            // After COUNT ticks, reaching indexSlow starts the slow-down. Once slowing, the frame
            // stops on indexTarget only after at least COUNT_SLOW slowed steps; otherwise it
            // resets the wait and lengthens the next one. With 12 cells and target 3, slowing
            // starts on 7, and the steps 8, 9, 10, 11, 0, 1, 2, 3 bring timeSlow to 8 at cell 3,
            // which sets isEnd.
            if (times > COUNT || isBeginSlow)
            {
                if (index == indexSlow && !isBeginSlow)
                {
                    drawSlow();//绑定开始减速状态
                }

                if (isBeginSlow)
                {
                    if (index == indexTarget && timeSlow >= COUNT_SLOW)
                    {
                        isEnd = true;
                    }
                    else
                    {
                        timeSlowSkip = 0;
                        slow += intervalSlow;
                    }
                }
            }

            tfFrame.transform.localPosition = listItems[index].transform.localPosition;
        }

        /// <summary>
        /// Reports the draw over to ResourceFightControl, restores the button label and stops the
        /// tick. Any stored result goes to the items alert once, and clearing list keeps a later
        /// call from showing it again.
        /// </summary>
        private void endEffect()
        {
            Singleton<ResourceFightControl>.Instance.DrawOver();
            setDrawing(false);
            vp_Timer.CancelAll("resourceFightDrawEffect");
            if (list != null)
            {
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(list);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
                list = null;
            }
        }

        /// <summary>
        /// Also switches the button label between the drawing word and the idle word.
        /// </summary>
        private void setDrawing(bool value)
        {
            isDrawing = value;
            btnDraw.label.text = value ? LanguageManager.GetWord("ResourceFightView_800") : LanguageManager.GetWord("ResourceFightView_900");
        }

        /// <summary>
        /// Starts slowing from the current cell, at most once per spin. sum is COUNT_SLOW plus the
        /// forward distance to the cell COUNT_SLOW ahead. With more than 8 cells that distance is
        /// 8, so sum = 16 and intervalSlow = 8/16 = 0.5.
        /// </summary>
        private void drawSlow()
        {
            if(isBeginSlow)
            {
                return;
            }
            isBeginSlow = true;
            int index = (this.index + COUNT_SLOW) % listItems.Count;
            int sum = (index + listItems.Count - this.index) % listItems.Count + COUNT_SLOW;
            intervalSlow = DEFAULT_SLOW_PARAM / sum;
            slow = intervalSlow;
        }

    }
}
