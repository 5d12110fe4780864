/*
 * A minimal view that needs no view manager. loadView fetches a prefab from an asset bundle
 * (possibly asynchronously) or from Resources and instantiates it under a parent or a default
 * ViewTree container. It then runs a one-time Init and the OnRegiest hook, while buildView does
 * the same setup for a GameObject that already exists. Subclasses override url, layerType,
 * viewType and the loading flags to steer this path, and Show, Hide and Clear drive the OnRegiest
 * and OnRemove hooks around the shared visible flag.
 */
using System;
using UnityEngine;
using com.game.manager;

/// <summary>
/// 使用简单view，不需要view管理，通常不带任何逻辑
/// </summary>
namespace com.game.module.test
{
    public class SimpleView
    {
        // 初始化标志位
        public bool isInit = false;
        /** 是否创建ui游戏物体 */
        public bool isBuild = false;
        /* 视图游戏物体 */
        private GameObject _view;

        /** 加载完成的回调 */
        private Action<GameObject> completeFunc;

        /* 是否可见 */
        protected bool visible = true;

        /* 默认创建的parent */
        public GameObject parent { get; set; }

        /* 资源的url */
        public virtual string url
        {
            // Returns null unless a subclass overrides it; loadView and Clear both pass this value
            // on unchanged.
            get { return null; }
        }

        //view创建完成，指目标view的GameObject对象
        public GameObject view
        {
            get { return _view; }
            set
            {
                // The layer is applied whenever a view is assigned: High and Top layers go to
                // Viewport, TopUILabyer goes to TopUI, and any other layer leaves the object's
                // layer as it was.
                _view = value;
                if (layerType == ViewLayer.HighLayer     //c#中,多条件要比大量if-else嵌套阅读性好
                    || layerType == ViewLayer.TopLayer)
                {
                    NGUITools.SetLayer(this._view, LayerMask.NameToLayer("Viewport"));
                }
                else if (layerType == ViewLayer.TopUILabyer)
                {
                    NGUITools.SetLayer(this._view, LayerMask.NameToLayer("TopUI"));
                }
            }
        }

        //界面所在层级
        public virtual ViewLayer layerType
        {
            get { return ViewLayer.BaseLayer; }
        }
        /// <summary>
        /// 界面更具体类别（指本View）
        /// </summary>
        public virtual ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }
        /// <summary>
        /// UI模块是否从AssetBundle加载
        /// </summary>
        public virtual bool isAssetbundle
        {
            get { return true; }
        }
        /// <summary>
        /// UI模块是否异步加载
        /// </summary>
        public virtual bool isAsyncLoad
        {
            get { return true; }
        }

        /// <summary>
        /// View创建方法
        /// </summary>
        /// <param name="parent">父容器</param>
        /// <param name="completeFunc">加载完成时回调</param>
        public void loadView(GameObject parent, Action<GameObject> completeFunc)
        {
            // Only the first call to loadView or buildView does anything; isBuild is set before
            // loading starts, so a second call while an asynchronous load is pending also returns.
            if (isBuild)
            {
                return;
            }
            isBuild = true;

            this.parent = parent;
            this.completeFunc = completeFunc;

            if (isAssetbundle)
            {
                // With isAsyncLoad true the view arrives later through OnLoadComplete, and until
                // then view stays null.
                AssetManager.Instance.LoadAsset<GameObject>(url, OnLoadComplete, null, true, isAsyncLoad);
            }
            else
            {
                // Resources.Load runs synchronously, so view is ready by the time loadView
                // returns.
                OnLoadComplete(Resources.Load(url) as GameObject);
            }
        }
        /// <summary>
        /// View创建方法
        /// </summary>
        /// <param name="parent">父容器</param>
        public void loadView(GameObject parent)
        {
            loadView(parent, null);
        }
        public void loadView()
        {
            loadView(null, null);
        }

        //已经有ui需要模板化
        public void buildView(GameObject view)
        {
            if (isBuild)
            {
                return;
            }
            isBuild = true;

            this.view = view;
            InitTempleate();
        }

        /// <summary>
        /// An explicit parent wins; otherwise viewType picks the city, battle or general container.
        /// </summary>
        private void OnLoadComplete(GameObject prefab)
        {
            //模块的父容器若不存在，则挂到默认容器下
            if (this.parent != null)
            {
                this.view = NGUITools.AddChild(this.parent, prefab);
            }
            else
            {
                if (viewType == ViewType.CityView)
                {
                    this.view = NGUITools.AddChild(ViewTree.city, prefab);
                }
                else if (viewType == ViewType.BattleView)
                {
                    this.view = NGUITools.AddChild(ViewTree.battle, prefab);
                }
                else
                {
                    this.view = NGUITools.AddChild(ViewTree.go, prefab);
                }
            }

            // Init and OnRegiest run before the caller's callback, so the callback sees an
            // initialized view.
            InitTempleate();
            if (this.completeFunc != null)
            {
                this.completeFunc(this.view);
            }
            // Visibility is reapplied after the callback, so a Show or Hide made before or during
            // loading decides the final active state.
            this.view.SetActive(this.visible);
            ViewManager.resetAllDepth();
        }

        private void InitTempleate()
        {
            // Init runs only while isInit is false, but OnRegiest runs on every setup; Clear sets
            // isInit back to false.
            if (!isInit)
            {
                Init();
                isInit = true;
            }
            // 初始化并注册
            OnRegiest();
            this.view.SetActive(this.visible);
        }
        /// <summary>
        /// 列表初始化
        /// </summary>
        protected virtual void Init()
        {

        }

        /// <summary>
        /// 打开
        /// </summary>
        public virtual void Show()
        {
            // Show and Hide also work before the view exists: they record visible, which the load
            // path applies later.
            if (this.view != null)
            {
                this.view.SetActive(true);
            }
            this.visible = true;
            OnRegiest();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Hide()
        {
            if (this.view != null)
            {
                this.view.SetActive(false);
            }
            this.visible = false;
            OnRemove();
        }
        // 监听回调
        protected virtual void OnRegiest()
        {
            
        }

        // 移除回调
        protected virtual void OnRemove()
        {

        }
        /// <summary>
        /// 清理
        /// </summary>
        public virtual void Clear()
        {
            OnRemove();
            isInit = false;//如果需要重用，则不能释放资源
            // isBuild is not reset here, so a later loadView or buildView on the same object
            // returns at once.
            AssetManager.Instance.realReaseUrl(url);

            if (this.view != null)
            {
                UnityEngine.Object.DestroyImmediate(this.view);
            }
        }

        /// <summary>
        /// 内部搜索方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <returns></returns>
        public T FindInChild<T>(string path = null) where T : Component
        {
            // A null or empty path returns the component on the view's root object; view must
            // already be set.
            if (string.IsNullOrEmpty(path))
            {
                return view.GetComponent<T>();
            }
            return NGUITools.FindInChild<T>(view, path);
        }

        public GameObject FindChild(string path)
        {
            // Transform.Find takes a slash-separated path relative to the view and returns null
            // when nothing matches.
            Transform trans = view.transform.Find(path);
            if (trans != null)
            {
                return trans.gameObject;
            }
            return null;
        }  
    }
}
