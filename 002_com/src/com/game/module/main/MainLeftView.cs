/*
 * Builds the left side of the main screen: the task navigator panel, a chat button with an unread
 * dot, a hold-to-record voice button, and a fan-page button that appears only for certain SDK
 * builds. Init finds and wires the child widgets. Each time the view opens, HandleAfterOpenView
 * sets chat visibility, the task panel, the embedded small chat view and the fan button. Update
 * forwards ChatView's sound update every frame and refreshes the unread dot at most every 0.2
 * seconds. Task and guide model events re-run the task-guide check, which can schedule
 * ShowTaskGuide after a delay.
 */
using UnityEngine;
using Com.Game.Module.Arena;
using Com.Game.Module.Boss;
using com.game.module.Guild;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using Com.Game.Module.Chat;
using com.game.module.test;
using com.game.module.Task;
using Assets.Scripts.com.game.module.Task;
using com.game.utils;
using com.game.data;
using com.u3d.bases.debug;
using Com.Game.Module.SystemSetting;
using com.game.consts;
using com.game.manager;
using com.game.start;
using com.game.vo;
using Com.Game.Utils;

namespace com.game.module.main
{
    public class MainLeftView : BaseView<MainLeftView>
    {
		/// <summary>
		/// Main tasks with an id below this always schedule the guide arrow; at or above it, only
		/// tasks in the accepted state do.
		/// </summary>
		private const int MaxGuideTaskId = 100020;
        private Button btn_liaotian;
        private Transform mainChatParent;
        private Button btn_sound;
        private Button btn_fbfan;

        /// <summary>
        /// Starts true, but HandleAfterOpenView overwrites it from the system setting every time
        /// the view opens.
        /// </summary>
        private bool _chatViewShow = true;
        public MainLeftView() { }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        /// <summary>
        /// The press and drag handlers pass these fields to ChatView, so this should run before the
        /// sound button is used. The given object needs a child named "label" with a UILabel, and
        /// it stays hidden until recording shows it.
        /// </summary>
        public void Begin(GameObject beginView)
        {
            _soundBeginView = beginView;
            _soundBeginLabel = beginView.transform.FindChild("label").GetComponent<UILabel>();
            _soundBeginView.SetActive(false);
        }

        private GameObject _soundBeginView;
        private UILabel _soundBeginLabel;
        public UISprite liaoTian_red;
        /// <summary>
        /// Time.time threshold that throttles the unread-dot refresh in Update.
        /// </summary>
        private float nextShowTipsTime;

        public override void Update()
        {
            ChatView.Instance.SoundUpdate();

            // With the 0.2 s spacing, the unread check runs about five times a second instead of
            // every frame.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 0.2f;
                NGUITools.SetActive(liaoTian_red, PrivateChatMode.Instance.haveUnReadMsg);
            }
        }

        protected override void Init()
        {
            // The navigator receives the "task" child, and HandleAfterOpenView later shows or
            // hides that same child.
            TaskNavigator.Instance.Init(FindChild("task"));

            mainChatParent = FindInChild<Transform>("MainChat");

            btn_liaotian = FindInChild<Button>("btn_liaotian");
            liaoTian_red = FindInChild<UISprite>("btn_liaotian/hhhd");
            NGUITools.SetActive(liaoTian_red, false);
            btn_liaotian.onClick += ChatOnClick;

            btn_sound = FindInChild<Button>("btn_sound");
            // The lambdas read the fields when they run, not when they are created, so a Begin
            // call made after Init is still seen here.
            btn_sound.onPress = (go, state) => { ChatView.Instance.RecordOnPress2(go, state, _soundBeginView, _soundBeginLabel); };
            btn_sound.onDrag = (go, distance) => { ChatView.Instance.RecordOnDrag(go, distance, _soundBeginLabel); };

            btn_fbfan = FindInChild<Button>("btn_facebookfan");
            btn_fbfan.onClick = FbFanOnClick;
		}

        void ChatOnClick(GameObject go)
        {
            // Every open view is closed first, so the full chat UI opens alone.
            ViewManager.CloseAllView();
            ChatControl.Instance.OpenChatUI();
        }

        void FbFanOnClick(GameObject go)
        {                 
			Application.OpenURL("https://www.facebook.com/examplegamefans");
        }


        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
           
            // This goes through the ChatViewShow setter, which also toggles mainChatParent, so the
            // setting takes effect at once.
            ChatViewShow = !SystemSettingMode.Instance.HideMainViewChat;

            UpdateTaskGuideStatu();
			// The task panel shows only when the map type is neither 7 nor 8 and a main or guild
			// task exists; for example, type 3 with only a guild task shows it.
			bool mapIsDisplayTask = AppMap.Instance.mapParser.MapVo.type != 7 && AppMap.Instance.mapParser.MapVo.type != 8 && (TaskModel.Instance._currentMainTaskVo != null || TaskModel.Instance._currentGuildTaskVo != null);
            FindChild("task").SetActive(mapIsDisplayTask);

            // The small chat view is parented under MainChat; HandleBeforeCloseView closes it, so
            // the two calls must stay paired.
            ChatSmallView.Instance.OpenView(mainChatParent.transform, ChatSmallViewType.mainView);           
            
            //facebook粉丝团
            if (AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH || AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH2 || 
                AppStart.SDKType == GameConst.SDK_HS_ENG || AppStart.SDKType == GameConst.SDK_HSOBB_ENG || 
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3 || AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4 || 
                AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5 || AppStart.SDKType == GameConst.SDK_OFFICIAL_ENGLISH_AD || 
                AppStart.SDKType == GameConst.SDK_CHANGYOU_ENG || AppStart.SDKType == "900002" ||
                AppStart.SDKType == GameConst.SDK_BAIDU_ENG || AppStart.SDKType == GameConst.SDK_TCL_ENG || AppStart.SDKType == GameConst.SDK_APUS_ENG)
            {
                // Only the listed SDK types get the button, and it is hidden again on every open
                // for all other types.
                btn_fbfan.SetActive(true);
            }
            else
            {
                btn_fbfan.SetActive(false);
            }

        }
        protected override void HandleBeforeCloseView()
        {
            ChatSmallView.Instance.CloseView();
		}

		private void UpdateTaskGuideStatu()
		{
			var currentMainTask = TaskModel.Instance.CurrentMainTaskVo;
			
			// Cancelling first means repeated task or guide events leave at most one delayed
			// ShowTaskGuide pending.
			vp_Timer.CancelAll("ShowTaskGuide");
			// While a guide is showing, the task arrow is hidden outright and nothing is
			// scheduled.
			if (GuideModel.Instance.IsShowGuide)
			{
				TaskNavigator.Instance.taskGuide.SetActive(false);
				return ;
			}
			if (currentMainTask == null)
			{
				return ;
			}
			
			// For example, task 100019 schedules in any state, while task 100020 schedules only
			// when its state is accepted.
			if (currentMainTask.TaskId < MaxGuideTaskId
			    || currentMainTask.Statu == TaskStatu.StatuAccepted)
			{
				vp_Timer.In(0.5f, ShowTaskGuide);
			}
		}
				
		public void ShowTaskGuide()
		{
			// The arrow is shown only below level 5 and is hidden while MainTopRightView reports
			// PetFlying; from level 5 upward its state is left as it was.
			if (MeVo.instance.Level < 5)
			{
				TaskNavigator.Instance.taskGuide.SetActive(!MainTopRightView.Instance.PetFlying);
			}
		}

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler must remove these same method groups, or the singletons keep
            // calling a closed view.
            TaskModel.Instance.dataUpdated += TaskDataUpdate;
            GuideModel.Instance.dataUpdated += GuideDataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            TaskModel.Instance.dataUpdated -= TaskDataUpdate;
            GuideModel.Instance.dataUpdated -= GuideDataUpdate;
        }

        public bool ChatViewShow
        {
            get
            {
                return this._chatViewShow;
            }
            set
            {
                this._chatViewShow = value;
                // The null check allows the property to be set before Init has found MainChat; the
                // value is still stored.
                if (mainChatParent != null)
                {
                    mainChatParent.gameObject.SetActive(value);
                }
            }
        }

        private void TaskDataUpdate(object sender, int code)
        {
            switch (code)
            {
                case 7:
                    // Task code 7 triggers auto-navigation 0.6 s later, with null passed as the
                    // clicked object.
                    vp_Timer.In(0.6f, () =>
                    {
                        TaskNavigator.Instance.onNavigateClicked(null);
                    });
                    break;
                case 6:
                    // Task code 6 refreshes the guide arrow and the button unlock state of the
                    // other main views, then checks for a guide tied to the current main task.
                    UpdateTaskGuideStatu();
                    Singleton<MainBottomRightView>.Instance.UpdateButtonOpenStatus();
                    Singleton<MainTopLeftView>.Instance.UpdateButtonOpenStatus();
                    Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus(true);
                    Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus(false);
                    GuideManager.Instance.CheckTaskGuide(TaskModel.Instance.CurrentMainTaskVo);
                    break;
            }
        }

        private void GuideDataUpdate(object sender, int code)
        {
            switch (code)
            {
                // Only guide code 1 is handled; other codes are ignored.
                case 1:
                    UpdateTaskGuideStatu();
                    break;
            }
        }

        private void AutoGuideMainTask()
        {
            TaskNavigator.Instance.onNavigateClicked(null);
        }
    }
}
