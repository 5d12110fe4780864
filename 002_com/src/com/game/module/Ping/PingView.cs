/*
 * Drives a status bar bound to an existing GameObject: a clock refreshed every three seconds, and
 * five signal bars whose lit count comes from the last network delay. OpenViewByGameObject must
 * run first, because Init looks up the child widgets that Update then writes to. ResetEnterScene
 * starts a six-second window after entering a scene in which all five bars are lit regardless of
 * delay.
 */
using System;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.login;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.manager;

namespace com.game.module.Ping
{
    class PingView
    {
        public PingView()
        { }

        private static PingView _instance;

        /// <summary>
        /// Created lazily on first access and kept for the rest of the run.
        /// </summary>
        public static PingView Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PingView();
                }
                return _instance;
            }
            
        }
   

        private UISprite item1;
        private UISprite item2;
        private UISprite item3;
        private UISprite item4;
        private UISprite item5;
        private System.Collections.Generic.List<UISprite> items;

        private UILabel lab_Time;
        private UISlider battery;

        private UnityEngine.GameObject _gameObject;

        private float updateTime;
        private float timeUpdate;


        private UnityEngine.Color green_color = new UnityEngine.Color(40f/255, 255f/255, 0f/255);
        private UnityEngine.Color yellow_color = new UnityEngine.Color(230f/255, 255f/255, 0f/255);
        private UnityEngine.Color red_color = new UnityEngine.Color(255f/255, 0f/255, 58f/255, 255f/255);
        private UnityEngine.Color black_color = new UnityEngine.Color(68f/255, 68f/255, 68f/255, 255f/255);
        private UnityEngine.Color white_color = new UnityEngine.Color(255f/255, 255f/255, 255f/255, 255f/255);
        private UnityEngine.Color gray_color = new UnityEngine.Color(168f / 255, 168f / 255, 168f / 255, 255f / 255);

        private float _enterSceneTime;
        private float _keepTime=6;
        protected void Init()
        {
            item1 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item1");
            item2 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item2");
            item3 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item3");
            item4 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item4");
            item5 = NGUITools.FindInChild<UISprite>(_gameObject, "sign/item5");
            items = new System.Collections.Generic.List<UISprite>();
            items.Add(item1);
            items.Add(item2);
            items.Add(item3);
            items.Add(item4);
            items.Add(item5);
            lab_Time = NGUITools.FindInChild<UILabel>(_gameObject, "Time");
            battery = NGUITools.FindInChild<UISlider>(_gameObject, "battery");
            // Shows the clock at once instead of waiting for the first three-second tick.
            UpdateTime();
        }

        public void OpenViewByGameObject(UnityEngine.GameObject obj)
        {
            _gameObject = obj;
            Init();
            // Starts the three-second interval from the moment of binding.
            updateTime = UnityEngine.Time.time;           
        }

		public void ResetEnterScene(){
			_enterSceneTime=UnityEngine.Time.time;
		}
        private void UpdateTime()
        {
            lab_Time.text = String.Format("{0:HH:mm}", DateTime.Now);
        }


        public void Update()
        {
            // Runs only when more than three seconds have passed since the last refresh.
            if ((UnityEngine.Time.time - updateTime) > 3)
            {
                updateTime = UnityEngine.Time.time;
                UpdateTime();
                // The delay is read in seconds, converted to milliseconds and capped at 2000. A
                // lost connection forces 2000, which gives the lowest level.
                uint _DelayTime = (uint)(Singleton<LoginControl>.Instance.getLastDelayTime() * 1000);
                _DelayTime = Math.Min(_DelayTime, 2000);

                if (AppNet.main != null && AppNet.main.connected == false)
                {
                    _DelayTime = 2000;
                }
				int lv=1;
				// Levels: up to 250 ms gives 5 bars, 500 gives 4, 750 gives 3, 1000 gives 2, and
				// anything more gives 1. _enterSceneTime starts at 0, so the first six seconds of
				// play time also count as the full-signal window.
				if(_DelayTime<=250||(updateTime-_enterSceneTime)<_keepTime){
					lv=5;
				}else if(_DelayTime<=500){
					lv=4;
				}else if(_DelayTime<=750){
					lv=3;
				}else if(_DelayTime<=1000){
					lv=2;
				}else{
					lv=1;
				}
				// The first lv items turn white and the rest grey. Example: 600 ms gives level 3,
				// so items 0 to 2 are white and items 3 and 4 are grey.
				for(int i=0;i<5;i++){
					if(i<lv){
						items[i].color=white_color;
					}else{
						items[i].color=gray_color;
					}
				}
            }
        }
    }
}
