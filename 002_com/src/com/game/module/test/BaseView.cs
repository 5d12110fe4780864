/*
 * The base of every managed view, one instance per view type. OpenView loads the prefab at url
 * through AssetManager once, puts a copy under the ViewTree container that viewType and layerType
 * name, runs Init once per GameObject and then the open hooks: RegisterUpdateHandler,
 * HandleAfterOpenView and the guide's AfterOpenGuideDelegate. CloseView runs
 * HandleBeforeCloseView and CancelUpdateHandler and hides the view, or destroys it when isDestroy
 * is set, so that the next opening loads it anew in a fresh instance. A page whose gameObject its
 * parent view hands over is never loaded. ViewManager keeps the open views, their depths and their Update.
 */
using com.game.manager;
using com.game.module.main;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace com.game.module.test
{
    public class BaseView<T> : Singleton<T>, IView where T : new()
    {
        private GameObject _gameObject;
        private bool isInit;
        private bool isLoading;
        private bool isWaiting;
        private bool isOpened;
        private bool isClearing;
        private Vector3 clickWorldPos;

        /// <summary>Called once, after the next opening; a guide sets it before it leads there.</summary>
        public OpenViewGuideDelegate AfterOpenGuideDelegate;
        public EventDelegate.Callback updateCallback;
        public Button guideButton;
        public TweenPlay showTween;
        public PopupRule popupRule;

        public BaseView()
        {
            if (FirstOpen)
            {
                LoadView();
            }
        }

        public virtual string url
        {
            get { return null; }
        }

        public virtual ViewLayer layerType
        {
            get { return ViewLayer.BaseLayer; }
        }

        public virtual ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        /// <summary>Destroy the GameObject on closing instead of hiding it.</summary>
        public virtual bool isDestroy
        {
            get { return false; }
        }

        /// <summary>Show the waiting view while the prefab loads.</summary>
        public virtual bool waiting
        {
            get { return true; }
        }

        /// <summary>Load the prefab as soon as the view is created, so that it opens at once.</summary>
        protected virtual bool FirstOpen
        {
            get { return false; }
        }

        /// <summary>Covers the whole screen: the city's views are hidden while it is open.</summary>
        public virtual bool IsFullUI
        {
            get { return false; }
        }

        public virtual bool IsShowMoney
        {
            get { return false; }
        }

        /// <summary>With IsShowMoney, MoneyView also fits this view to the screen.</summary>
        public virtual bool MoneyViewChangePosition
        {
            get { return true; }
        }

        /// <summary>Play the TweenPlay on the view's root at each opening.</summary>
        public virtual bool isShowTween
        {
            get { return false; }
        }

        /// <summary>Place the view beside the point given to SetClickWorldPos at each opening.</summary>
        public virtual bool IsAdaptive
        {
            get { return false; }
        }

        /// <summary>The id of the view's rules text and of its opening level.</summary>
        public virtual int panelID
        {
            get { return 0; }
        }

        public virtual float GetPanelWidth()
        {
            return 0f;
        }

        public virtual float GetPanelHeight()
        {
            return 0f;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
            set
            {
                _gameObject = value;
                isInit = false;
            }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public bool IsOpened
        {
            get { return isOpened; }
        }

        protected virtual void Init()
        {
        }

        protected virtual void HandleAfterOpenView()
        {
        }

        protected virtual void HandleBeforeCloseView()
        {
        }

        public virtual void RegisterUpdateHandler()
        {
        }

        public virtual void CancelUpdateHandler()
        {
        }

        public virtual void DataUpdated(object sender, int code)
        {
        }

        /// <summary>Called every frame while the view is open.</summary>
        public virtual void Update()
        {
        }

        /// <summary>Called when the view's GameObject is destroyed.</summary>
        public virtual void Destroy()
        {
        }

        public virtual void DestroyTest()
        {
        }

        /// <summary>Called when the connection to the game server is made again.</summary>
        public virtual void OnReConnect()
        {
        }

        public virtual void OpenView()
        {
            bool wasOpened = isOpened;
            if (!wasOpened)
            {
                isOpened = true;
                ViewManager.Register(this);
            }
            if (_gameObject == null)
            {
                LoadView();
            }
            else
            {
                ShowView(!wasOpened);
            }
        }

        public virtual void CloseView()
        {
            if (!isOpened)
            {
                // A page that its parent hands over and closes before it ever opened is hidden.
                if (_gameObject != null) _gameObject.SetActive(false);
                return;
            }
            isOpened = false;
            ViewManager.UnRegister(this);
            if (_gameObject == null)
            {
                return;
            }
            HandleBeforeCloseView();
            CancelUpdateHandler();
            if (IsShowMoney)
            {
                Singleton<MoneyView>.Instance.CloseView();
            }
            if (isDestroy)
            {
                DestroyView();
            }
            else
            {
                _gameObject.SetActive(false);
            }
        }

        /// <summary>Closes the view and destroys its GameObject; one destroyed on closing drops its instance.</summary>
        public override void Clear()
        {
            isClearing = true;
            CloseView();
            DestroyView();
            isClearing = false;
            // Singleton's Clear: the next opening of a view destroyed on closing fills a fresh instance's collections.
            if (isDestroy && ReferenceEquals(Instance, this)) base.Clear();
        }

        public T1 FindInChild<T1>(string path = null) where T1 : Component
        {
            if (string.IsNullOrEmpty(path))
            {
                return _gameObject.GetComponent<T1>();
            }
            return NGUITools.FindInChild<T1>(_gameObject, path);
        }

        public GameObject FindChild(string path)
        {
            return FindChild(_gameObject, path);
        }

        public GameObject GetChild(string path)
        {
            return FindChild(path);
        }

        public T1 FindInChild<T1>(GameObject root, string path) where T1 : Component
        {
            return NGUITools.FindInChild<T1>(root, path);
        }

        public GameObject FindChild(GameObject root, string path)
        {
            Transform child = root.transform.Find(path);
            return child != null ? child.gameObject : null;
        }

        protected static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }

        protected static void DestroyImmediate(Object obj)
        {
            Object.DestroyImmediate(obj);
        }

        protected static Object Instantiate(Object original)
        {
            return Object.Instantiate(original);
        }

        public void SetClickWorldPos(float x, float y)
        {
            clickWorldPos = new Vector3(x, y, 0f);
        }

        /// <summary>
        /// Moves the view next to the clicked point, growing towards the screen's centre; without a
        /// clicked point the view stays where its prefab puts it.
        /// </summary>
        protected void SelfAdaptive()
        {
            if (_gameObject == null || clickWorldPos == Vector3.zero)
            {
                return;
            }
            Transform trans = _gameObject.transform;
            Vector3 pos = trans.parent.InverseTransformPoint(clickWorldPos);
            float halfWidth = GetPanelWidth() / 2f;
            float halfHeight = GetPanelHeight() / 2f;
            pos.x += pos.x > 0 ? -halfWidth : halfWidth;
            pos.y += pos.y > 0 ? -halfHeight : halfHeight;
            pos.z = 0f;
            trans.localPosition = pos;
        }

        private void LoadView()
        {
            if (isLoading)
            {
                return;
            }
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError(GetType().Name + " has neither a GameObject nor a url");
                return;
            }
            isLoading = true;
            if (isOpened && waiting && !FirstOpen)
            {
                isWaiting = true;
                Singleton<WaitingView>.Instance.OpenView();
            }
            AssetManager.Instance.LoadAsset<GameObject>(url, OnLoaded, null, true, true);
        }

        private void OnLoaded(GameObject prefab)
        {
            isLoading = false;
            if (isWaiting)
            {
                isWaiting = false;
                Singleton<WaitingView>.Instance.CloseView();
            }
            if (prefab == null)
            {
                Debug.LogError(GetType().Name + ": no prefab at " + url);
                if (isOpened)
                {
                    isOpened = false;
                    ViewManager.UnRegister(this);
                }
                return;
            }
            if (_gameObject != null || (!isOpened && isDestroy))
            {
                return;
            }
            gameObject = NGUITools.AddChild(ViewManager.GetParent(this), prefab);
            if (layerType == ViewLayer.HighLayer || layerType == ViewLayer.TopLayer)
            {
                NGUITools.SetLayer(_gameObject, LayerMask.NameToLayer("Viewport"));
            }
            else if (layerType == ViewLayer.TopUILabyer)
            {
                NGUITools.SetLayer(_gameObject, LayerMask.NameToLayer("TopUI"));
            }
            if (isOpened)
            {
                ShowView(true);
            }
            else
            {
                isInit = true;
                Init();
                _gameObject.SetActive(false);
            }
        }

        private void ShowView(bool opening)
        {
            // 先激活，页的组件已 Awake 再 Init；Init 里自行隐藏的页随后仍然显示
            _gameObject.SetActive(true);
            if (!isInit)
            {
                isInit = true;
                Init();
            }
            _gameObject.SetActive(true);
            if (opening)
            {
                RegisterUpdateHandler();
                if (IsShowMoney)
                {
                    Singleton<MoneyView>.Instance.OpenView(MoneyViewChangePosition ? _gameObject : null);
                }
            }
            HandleAfterOpenView();
            if (isShowTween)
            {
                if (showTween == null)
                {
                    showTween = _gameObject.GetComponent<TweenPlay>();
                }
                if (showTween != null)
                {
                    showTween.PlayForward();
                }
            }
            if (IsAdaptive)
            {
                SelfAdaptive();
            }
            ViewManager.resetAllDepth();
            if (AfterOpenGuideDelegate != null)
            {
                OpenViewGuideDelegate guide = AfterOpenGuideDelegate;
                AfterOpenGuideDelegate = null;
                guide();
            }
        }

        private void DestroyView()
        {
            if (_gameObject == null)
            {
                return;
            }
            GameObject go = _gameObject;
            gameObject = null;
            Destroy();
            if (!isClearing) Clear();
            Object.Destroy(go);
            if (!string.IsNullOrEmpty(url))
            {
                AssetManager.Instance.realReaseUrl(url);
            }
        }
    }
}
