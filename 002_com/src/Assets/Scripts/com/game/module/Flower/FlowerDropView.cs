/*
 * Runs a one-shot flower drop overlay. Opening it with a flower message plays a sound and then
 * schedules its own close: type three closes when a full-screen effect finishes, and other types
 * close after a fixed timer. It expands the message's award goods into a pool of item ids and
 * places flower widgets at random, then reveals them one at a time, starting two seconds after
 * opening. Each click rolls whether the clicked flower yields an item from the pool. A hit shows
 * the item icon and sends the effect id and item id through FlowerControl. After the view closes,
 * FlowerControl is asked again through CheckPlayFlowerDrop.
 */
using com.game.module.effect;
using com.game.module.test;
using com.game.sound;
using com.game.utils;

using com.game.manager;
using com.game.data;
using com.game.Public.Message;

using Com.Game.Module.Manager;

using UnityEngine;
using System.Collections.Generic;
using System;
using Proto;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerDropView:BaseView<FlowerDropView>
    {
        public override string url { get { return "UI/Flower/FlowerDropView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        public override bool isDestroy { get { return true; } }

        private GameObject effectParent;
        private GameObject flowerParent;
        private GameObject flowerBaseSp;

        /// <summary>
        /// Margins kept between random flower positions and the edges of the 960-unit-wide layout
        /// area used in createFlowers.
        /// </summary>
        private int xPadding = 100;
        private int yPadding = 90;

        private EffectControler effectControler;
        private int flowerWidth;
        /// <summary>
        /// Reveal queue of active flowers. Only flowers[0] is shown at any moment, and each click
        /// removes the head and reveals the next one.
        /// </summary>
        private List<GameObject> flowers;
        /// <summary>
        /// Parallel to flowers by index and filled by createFlowerBeziers: one fall curve and one
        /// frame count per flower.
        /// </summary>
        private Bezier[] flowerBeziers;
        private int[] flowerFrames;

        /// <summary>
        /// Holds one entry per awarded unit, so an item id appears as many times as its count.
        /// Entries are removed as they are handed out.
        /// </summary>
        private List<uint> awardList = new List<uint>();

        private FlowerEffectMsg_52_9 data;
        private FlowerType flowerType;
        private bool startDrop;
        /// <summary>
        /// A single handle is reused across openings so HandleBeforeCloseView can cancel a pending
        /// timed close.
        /// </summary>
        private vp_Timer.Handle endTimer = new vp_Timer.Handle();

        protected override void Init()
        {
            this.effectParent = this.FindChild("effect");
            this.flowerParent = this.FindChild("flower");
            this.flowerBaseSp = this.FindChild("flower/0");

            // The template sprite's width sets how far below the screen createFlowerBeziers places
            // a curve's end point.
            this.flowerWidth = NGUITools.FindInChild<UISprite>(this.flowerBaseSp, "flower").width;
        }

        public void OpenView(FlowerType type)
        {
            this.flowerType = type;
            OpenView();
        }

        /// <summary>
        /// HandleAfterOpenView reads this message's awardGoods, and onFlowerClick sends its
        /// effectId. The flower type is cast from the message's type field.
        /// </summary>
        public void OpenView(FlowerEffectMsg_52_9 data)
        {
            this.data = data;
            this.flowerType = (FlowerType)data.type;
            this.OpenView();
        }


        private void EffectPlayEnd()
        {
            this.CloseView();
        }

        /// <summary>
        /// The controller is only adopted while the effect parent exists. The effect is moved onto
        /// that parent's layer so it renders with this view.
        /// </summary>
        private void EffectLoadComplete(GameObject go)
        {
            if (this.effectParent != null)
            {
                this.effectControler = go.GetComponent<EffectControler>();
                NGUITools.SetLayer(go, this.effectParent.layer);
            }
        }

        private void ClearEffect()
        {
            if (this.effectControler != null)
            {
                if (this.effectControler.Effect != null)
                {
                    // Detaches the played callback first, so an effect being discarded can no
                    // longer call EffectPlayEnd and close the view.
                    this.effectControler.Effect.PlayedCallback = null;
                }

                this.effectControler.Clear(false);
                this.effectControler = null;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            this.ClearEffect();
            // Cancels the fixed-time close so it cannot fire after this view has closed.
            this.endTimer.Cancel();

            this.startDrop = false;

            this.flowers.Clear();
            this.awardList.Clear();
        }

        public override void CloseView()
        {
            base.CloseView();
            // FlowerControl is called only after the base close has run.
            Singleton<FlowerControl>.Instance.CheckPlayFlowerDrop(false);
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3027", 0f, true);

            this.ClearEffect();

            // Type three closes when its effect reports it has played, through EffectPlayEnd.
            // Every other type closes on the fixed timer instead.
            if (this.flowerType == FlowerType.three)
            {
                string effectName = "20045";
                EffectMgr.Instance.CreateMainEffect(effectName, Vector3.zero, true, EffectPlayEnd, true, 0, 0, EffectLoadComplete, false);
            }
            else
            {
                vp_Timer.In(12.233f, () => { EffectPlayEnd(); }, this.endTimer);
            }

            this.awardList.Clear();

            // Expands pairs into repeated ids. For example, entries {key 7, val 2} and {key 9, val
            // 1} give the pool [7, 7, 9].
            foreach (var item in this.data.awardGoods)
            {
                for (int i = 0; i < item.val; i++)
                {
                    this.awardList.Add(item.key);
                }
            }

            createFlowers();

            vp_Timer.In(2f, () =>
            {
                // The view may already be closed and destroyed when this delayed call runs, so it
                // checks before showing the first flower.
                if (this.gameObject != null && this.flowers != null && 0 < this.flowers.Count)
                {
                    flowers[0].SetActive(true);
                }
            });
        }

        private void createFlowers()
        {
            this.flowers = null;

            int flowerCount = 0;

            // Integer Random.Range excludes its upper bound, so type two makes 1 or 2 flowers and
            // type three makes 2 or 3. Any other type leaves the count at 0, and no flower is
            // shown.
            if (this.flowerType == FlowerType.two)
            {
                flowerCount = UnityEngine.Random.Range(1, 3);
            }
            else if (this.flowerType == FlowerType.three)
            {
                flowerCount = UnityEngine.Random.Range(2, 4);
            }


            this.flowers = new List<GameObject>();

            float width = 960f;
            float height = width * Screen.height / Screen.width;

            Transform fTrans = null;

            // Walks every existing child and every needed flower. Children past the count are
            // hidden, and slots with no child get a clone of the template named by its index.
            for (int i = 0; i < Math.Max(flowerCount, this.flowerParent.transform.childCount); ++i)
            {
                if (i < this.flowerParent.transform.childCount)
                {
                    fTrans = this.flowerParent.transform.GetChild(i);
                }
                else
                {
                    fTrans = null;
                }

                if (flowerCount <= i)
                {
                    if (fTrans != null)
                    {
                        fTrans.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (fTrans == null)
                    {
                        fTrans = NGUITools.AddChild(this.flowerParent, this.flowerBaseSp).transform;
                        fTrans.gameObject.name = i.ToString();
                    }

                    fTrans.gameObject.SetActive(true);

                    var spFlower = NGUITools.FindInChild<UISprite>(fTrans.gameObject, "flower");
                    NGUITools.SetActive(spFlower, true);
                    // Reset for reuse: a child may still show the item icon from an earlier
                    // opening.
                    NGUITools.FindChild(fTrans.gameObject, "itemIcon").SetActive(false);

                    spFlower.spriteName = this.flowerType == FlowerType.three ? "flower_icon_2_2" : "flower_icon_2";

                    fTrans.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.forward);
                    // The height follows the screen aspect. At 1920x1080 the height is 540, so x
                    // falls in [-380, 380] and y in [-180, 180].
                    fTrans.localPosition = new Vector2(UnityEngine.Random.Range(-width / 2 + xPadding, width / 2 - xPadding), UnityEngine.Random.Range(-height / 2 + yPadding, height / 2 - yPadding));

                    fTrans.GetComponent<UIWidgetContainer>().onClick = onFlowerClick;
                    // Left inactive after setup. Flowers become visible only in queue order,
                    // through the delayed reveal and onFlowerClick.
                    fTrans.gameObject.SetActive(false);
                    this.flowers.Add(fTrans.gameObject);
                }
            }
        }

        private void createFlowerBeziers()
        {
            this.flowerBeziers = null;
            this.flowerBeziers = new Bezier[this.flowers.Count];

            this.flowerFrames = null;
            this.flowerFrames = new int[this.flowers.Count];

            for (int i = 0; i < this.flowerBeziers.Length; i++)
            {
                var p1 = (Vector2)this.flowers[i].transform.localPosition;
                // The end point lies below the bottom edge by one flower width. Its x drifts up to
                // 100 units from the start.
                var p4 = new Vector2(p1.x + UnityEngine.Random.Range(-100, 100), -Screen.height / 2 - this.flowerWidth);

                // The two control points sit at about a third and two thirds of the sum of the
                // start and end y values, each with its own horizontal jitter of up to 120.
                var p2 = new Vector2(p1.x + UnityEngine.Random.Range(-120, 120), (p1.y + p4.y) * 0.333f);
                var p3 = new Vector2(p1.x + UnityEngine.Random.Range(-120, 120), (p1.y + p4.y) * 0.667f);


                Bezier b = new Bezier(p1, p2, p3, p4);
                this.flowerBeziers[i] = b;

                // Each flower gets 200 to 219 frames, because the upper bound is exclusive.
                this.flowerFrames[i] = UnityEngine.Random.Range(200, 220);
            }
        }

        private void onFlowerClick(GameObject go)
        {
            // Removing the handler first stops a second click on the same flower from drawing from
            // the pool again.
            go.GetComponent<UIWidgetContainer>().onClick = null;

            uint itemId = 0;

            // The hit chance equals the remaining awards over the remaining flowers. For example,
            // 3 awards and 4 flowers give 0.75. With 0 awards the roll is skipped, and itemId
            // stays 0.
            var percent = this.awardList.Count / (this.flowers.Count * 1f);

            if (0 < percent)
            {
                if (UnityEngine.Random.Range(0f, 1f) <= percent)
                {
                    var index = UnityEngine.Random.Range(0, this.awardList.Count);

                    itemId = this.awardList[index];
                    this.awardList.RemoveAt(index);
                }
            }

            if (itemId > 0)
            {
                SoundMgr.Instance.PlayUIAudio("3005", 0f, true);

                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "flower"), false);

                var sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);

                UISprite item = NGUITools.FindInChild<UISprite>(go, "itemIcon");
                NGUITools.SetActive(item, true);

                item.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                item.spriteName = sysItem.icon.ToString();

                var tween = item.GetComponent<TweenScale>();
                tween.PlayForward();

                // The clicked flower stays visible until the icon's scale tween finishes, and is
                // then hidden if the view still exists.
                vp_Timer.In(tween.duration + 0.01f, () =>
                {
                    if (this.gameObject != null && go != null)
                    {
                        go.SetActive(false);
                    }
                });

                Singleton<FlowerControl>.Instance.request10(data.effectId, itemId);
            }
            else
            {
                go.SetActive(false);
                MessageManager.Show(string.Format(LanguageManager.GetWord("FlowerDropView_200")), MessageManager.ShowType.NORMAL);
            }

            // Only the head of the queue is active, so the clicked flower is flowers[0]. Removing
            // it moves the queue on, whatever the roll gave.
            this.flowers.RemoveAt(0);

            if (0 < flowers.Count)
            {
                flowers[0].SetActive(true);
            }
        }

    }
}
