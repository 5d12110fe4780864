/*
 * Drives a full-screen, high-layer loading view whose slider blends the averaged progress of the
 * loaders in loaderList with a simulated counter that advances every frame. Init looks up the
 * widgets, and OpenView starts an asynchronous effect load; whichever of the two finishes last
 * attaches the effect to the slider thumb, and a flag keeps that from happening twice. Each
 * opening closes other windows, zeroes the progress and picks a background and a quote.
 * SetProgress and Reset switch Update between a purely simulated bar and one driven by real
 * progress. Closing clears loaderList and the counter, so callers refill the loaders for every
 * session.
 */
using UnityEngine;
using com.game.utils;
using com.game.module.test;
using com.game.manager;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.module.Guide;
using Com.Game.Module.Trump;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.CopyTarget;
using Com.Game.Module.Copy;

/// <summary>
/// 黑屏Loading界面
/// </summary>
namespace com.game.module.loading
{
    public class StartLoadingView : BaseView<StartLoadingView>
    {
        private int _currentStatu;

        private UILabel labelLoading;
        private UILabel labelQuote;
        private UILabel _versionInfo;
        /// <summary>
        /// Loaders averaged by getProgress every frame; cleared on close and on destroy.
        /// </summary>
        public List<AssetBundleLoader> loaderList = new List<AssetBundleLoader>();
        public override string url
        {
            get { return "UI/Loading/LoadingView.assetbundle"; }
        }
        public override bool IsFullUI
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }
        public override bool waiting
        {
            get
            {
                return false;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        private UISlider slider;
        private GameObject _loadingEffect;
        private GameObject _tipObj;
        private readonly string LOAD_LABEL_TEXT = LanguageManager.GetWord ("StartLoadingView_100");
        /*模拟显示進度*/
        private int maxIndex = 100;
        /// <summary>
        /// Simulated progress in percent units: Update divides it by 100, so it is independent of
        /// maxIndex.
        /// </summary>
        private float index = 0;
        private float speed = 1;
        private bool isTotalWWW = true;

        protected override void Init()
        {
            slider = Tools.find(gameObject, "silder").GetComponent<UISlider>();
            labelLoading = Tools.find(gameObject, "txtinxianshi/loadinglabel").GetComponent<UILabel>();
            labelQuote = Tools.find(gameObject, "quote").GetComponent<UILabel>();
            _versionInfo =  Tools.find(gameObject, "VersionInfo").GetComponent<UILabel>();
            this.slider.value = 0;
            _tipObj = Tools.find(gameObject, "tip");
            _tipObj.SetActive(false);
            // If the effect finished loading before this view's GameObject existed,
            // LoadingEffectCallback only stored it, so it is attached here.
            if (_loadingEffect != null)
            {
                LoadingEffectCallback(_loadingEffect);
            }
        }

        public override void OpenView()
        {
            // Requested before base.OpenView so the asynchronous load can overlap the opening.
            this.showEffect();
            base.OpenView();
            
        }

        private void setRandomFg(Transform obj)
        {
            UITexture[] fgList = obj.gameObject.GetComponents<UITexture>();
            // The counter is shared and incremented on every call, so successive loads rotate
            // backgrounds: with 3 textures and a counter of 4, texture 1 is shown and the counter
            // becomes 5.
            int ran = UpdateView.RandomFGIndex++ % fgList.Length;
            for (int i = 0; i < fgList.Length; i++)
            {
                if (i == ran)
                {
                    fgList[i].enabled = true; 
                }
                else
                {
                    fgList[i].enabled = false;
                }
            }
        }
        private void showEffect()
        {
            // Loads only when no effect exists yet, so reopening reuses the instance already
            // parented to the thumb.
            if (_loadingEffect == null)
            {
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30040"), (obj) =>
                {
                    this.LoadingEffectCallback(GameObject.Instantiate(obj) as GameObject);
                }, null, true, true);
            }
        }

        /// <summary>
        /// Set once the effect is parented, so the call from Init and the call from the load
        /// callback attach it only once.
        /// </summary>
        private bool _isLoadingEffectCalled = false;

        private void LoadingEffectCallback(GameObject obj)
        {
            _loadingEffect = obj;
            if (this.gameObject != null && !_isLoadingEffectCalled)
            {
                _isLoadingEffectCalled = true;
                GameObject progress = com.game.utils.Tools.find(this.gameObject,"silder/thumb");
                // Parenting to the thumb makes the effect follow the slider handle; the zero
                // position and unit scale then centre it on the handle at its own size.
                obj.transform.parent = progress.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                _loadingEffect = obj;
                // Applies the TopUI layer to obj and all its children.
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            }
        }

        /**获取随机语句*/
        private string GetQuoteString()
        {
			return Singleton<TrumpMode>.Instance.GetQuoteString ();
        }
        /**保护setActive*/
        private void SafeSetActive(GameObject go, bool active)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }

        protected override void HandleAfterOpenView()
        {
			Singleton<GuideView>.Instance.CloseView();
			Singleton<FlowerDropView>.Instance.CloseView();
            //关闭关卡界面
            Singleton<CopyView>.Instance.CloseView();
            Singleton<CopyFailView>.Instance.CloseView();
            //关闭挑战界面
            Singleton<CopyTargetView>.Instance.CloseView();
            // Resets the bar and counter on every opening, because the view is kept rather than
            // destroyed between uses.
            slider.value = 0;
            index = 0;
            // LOAD_LABEL_TEXT takes the percent as its {0} argument.
            labelLoading.text = string.Format(LOAD_LABEL_TEXT, 0);
            if (GameConst.IsVelteza())
            {
                _versionInfo.text = "v1.1.8";
            }
            else
            {
                _versionInfo.text = Main.VersionStr;
            }

            Transform target = this.gameObject.transform.Find ("bg/bg/fg");
            this.setRandomFg (target);
            labelQuote.text = GetQuoteString();
            Singleton<AttributeTipsView>.Instance.Stop();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// 配置进度速度及最大进度值
        /// </summary>
        public void SetProgress(float speed, int maxValue)
        {
            // Enters simulated mode: in Update the bar then always equals index/100. For example,
            // speed 2 and maxValue 90 reach 90% after 45 frames and hold there until Reset.
            this.speed = speed;
            this.maxIndex = maxValue;
            isTotalWWW = false;
        }

        /// <summary>
        /// 重置显示进度
        /// </summary>
        public void Reset()
        {
            // Restores real-progress mode but leaves index untouched.
            speed = 1;
            maxIndex = 100;
            isTotalWWW = true;
        }

        public override void Update()
        {
            // The view covers a change of map: it closes once the map is entered or the change refused.
            if (!Singleton<com.game.module.map.MapMode>.Instance.IsChangingScene)
            {
                CloseView();
                return;
            }
            //获取实际下载进度
            float progress = getProgress();
            // The counter stops once it reaches maxIndex but can overshoot it: from 88 with speed
            // 4 it becomes 92.
            if (index < maxIndex)
            {
                index += speed;
            }
            float showProgress = index / 100;
            if (progress < showProgress)
            {
                progress = showProgress;
            }
            else
            {
                if (!isTotalWWW && progress > showProgress)//小包流程模拟加载假象
                {
                    progress = showProgress;
                }
                else if (isTotalWWW)
                {
                    // In real mode the bar shows the larger of the real and simulated values. When
                    // the real value leads, the counter jumps to it: index 30 becomes 31, the real
                    // value 0.5 wins, and index becomes 50 with maxIndex 100. The simulation then
                    // continues from that point.
                    index = (int)(progress * maxIndex);
                }
            }
            this.slider.value = progress;
            // The cast truncates, so a slider value of 0.567 displays as 56.
            labelLoading.text = string.Format(LOAD_LABEL_TEXT, (int)(this.slider.value * 100));
            
        }

        public override void CloseView()
        {
            if(this.slider!=null)
            {
                slider.value = 0;
            }
            
            // speed, maxIndex and isTotalWWW survive closing, so a simulated mode stays active
            // until Reset is called.
            index = 0;

            loaderList.Clear();
            base.CloseView();
        }

        public override void  Destroy()
        {
            slider = null;
            labelLoading = null;
            loaderList.Clear();
            base.Destroy();
        }
        /// <summary>
        /// Returns the mean progress of all loaders: two loaders at 0.4 and 0.8 give 0.6. An empty
        /// list gives 0, leaving the simulated counter alone to fill the bar, and a null list gives
        /// 1.
        /// </summary>
        float getProgress()
        {
            float progress;
            if (loaderList != null)
            {
                int count = loaderList.Count;
                progress = 0;
                if (count != 0)
                {
                    foreach (AssetBundleLoader item in loaderList)
                    {
                        progress = progress + item.progress * 1.0f / count;
                    }
                }
            }
            else
            {
                progress = 1;
            }

            return progress;
        }
    }
}
