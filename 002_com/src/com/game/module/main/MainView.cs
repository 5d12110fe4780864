/*
 * Runs the city main screen. Init hands each child area's GameObject to its own singleton view,
 * opening the screen opens those views, and closing it closes them and clears the scrolling
 * notice. Init has to run before the sub-views are opened, since they draw into the objects
 * assigned there. On each frame that NoticeMode holds notices, the notice bar is shown and
 * advanced.
 */
using com.game.module.Chat;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// 主界面：进城后打开，下挂左上、右上、左侧、下方、右下、左下、活动列表各子界面与跑马灯。
    /// </summary>
    public class MainView : BaseView<MainView>
    {
        private GameObject noticeObj;
        private NoticeController noticeController;

        public override string url
        {
            get { return "UI/Main/MainView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.BaseLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {
            // Assigned here before any sub-view is opened in HandleAfterOpenView.
            Singleton<MainTopLeftView>.Instance.gameObject = FindChild("TopLeft");
            Singleton<MainTopRightView>.Instance.gameObject = FindChild("TopRight");
            Singleton<MainLeftView>.Instance.gameObject = FindChild("Left");
            Singleton<MainBottomView>.Instance.gameObject = FindChild("Bottom");
            Singleton<MainBottomRightView>.Instance.gameObject = FindChild("BottomRight");
            Singleton<MainBottomLeftView>.Instance.gameObject = FindChild("BottomLeft");
            Singleton<MainActivityListView>.Instance.gameObject = FindChild("ActivityList");
            // MainLeftView also gets the soundBegin child through Begin, apart from its root.
            Singleton<MainLeftView>.Instance.Begin(FindChild("soundBegin"));
            noticeObj = FindChild("notice");
            noticeController = new NoticeController(noticeObj, FindInChild<UILabel>("notice/label"));
            // Hidden until Update finds notices waiting.
            noticeObj.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            // The activity list is not opened here, but it is closed with the others in
            // HandleBeforeCloseView.
            Singleton<MainTopLeftView>.Instance.OpenView();
            Singleton<MainTopRightView>.Instance.OpenView();
            Singleton<MainLeftView>.Instance.OpenView();
            Singleton<MainBottomView>.Instance.OpenView();
            Singleton<MainBottomRightView>.Instance.OpenView();
            Singleton<MainBottomLeftView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<MainTopLeftView>.Instance.CloseView();
            Singleton<MainTopRightView>.Instance.CloseView();
            Singleton<MainLeftView>.Instance.CloseView();
            Singleton<MainBottomView>.Instance.CloseView();
            Singleton<MainBottomRightView>.Instance.CloseView();
            Singleton<MainBottomLeftView>.Instance.CloseView();
            Singleton<MainActivityListView>.Instance.CloseView();
            noticeController.Clear();
        }

        public override void Update()
        {
            // Update only shows the bar; it does not hide it when the count drops back to 0.
            if (Singleton<NoticeMode>.Instance.AllSize > 0)
            {
                noticeObj.SetActive(true);
                noticeController.UpdateNotice();
            }
        }

        /// <summary>
        /// 点其他玩家弹出的菜单；主角移动时关闭
        /// </summary>
        public void CloseRoleMenu()
        {
            Singleton<PlayerMenuView>.Instance.CloseView();
            Singleton<SeeOtherInfoAlert>.Instance.CloseView();
        }

        public void SetFuncIcon(Button btn, string normalSprite, string highSprite, string nameSprite)
        {
            // Each part is optional: the background, the highlight and the child sprite called
            // name are set only when present.
            if (btn.background != null)
            {
                btn.background.spriteName = normalSprite;
            }
            if (btn.highLight != null)
            {
                btn.highLight.spriteName = highSprite;
            }
            UISprite name = NGUITools.FindInChild<UISprite>(btn.gameObject, "name");
            if (name != null)
            {
                name.spriteName = nameSprite;
            }
        }
    }
}
