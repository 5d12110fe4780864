/*
 * Shows one activity notice in a popup: Init wires the close button, then takes the next notice
 * from ActivityMode and fills the title and body labels with it.
 */
using UnityEngine; using System.Collections;
using Com.Game.Module.Activity;
using com.game.module.test;

namespace Com.Game.Module.Activity
{
    /// <summary>
    /// 公告图文框
    /// </summary>
    public class ActivityNoticeView : BaseView<ActivityNoticeView>
    {
        public override string url
        {
            get { return "UI/Activity/ActivityNoticeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        PCustomDataType.PActivityNotice activityInfo; 


        protected override void Init()
        {
           FindInChild<Button>("btn_close").onClick = delegate(GameObject go) {
                CloseView();
            };
            //获得活动数据
            activityInfo = Singleton<ActivityMode>.Instance.GetActivityNotice();
            // Every Init consumes one notice, because GetActivityNotice advances its cursor; past
            // the last notice it returns null and the labels keep their prefab text.
            if (activityInfo == null)
                return;

            FindInChild<UILabel>("scrollview/txt").text = activityInfo.content;
            FindInChild<UILabel>("titel").text = activityInfo.title;
        }
    }
}
