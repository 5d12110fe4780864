/*
 * Shows one couple's wedding, read from MarryMode.MarryWeddingStateMsg: both partners' heads and
 * names, the wedding sequence number and a join button. The join button is enabled only while the
 * message state is 2 or 3. That state is checked once in Init and again whenever MarryMode raises
 * data code 2, so the button follows the state as it changes. Send opens MarryPrayChatView, and
 * join moves the player to another scene.
 */
namespace com.game.module.marry
{
	using com.game.manager;
	using com.game.consts;
	using com.game.module.map;
	using com.game.module.test;
	using Com.Game.Module.Manager;
	using Com.Game.Module.Role;
	using UnityEngine;

    /// <summary>
    /// 婚礼许愿窗口
    /// </summary>
    public class MarryPrayView : BaseView<MarryPrayView>
    {
        #region 成员变量

        /// <summary>
        /// 聊天按钮
        /// </summary>
        private Button btn_send;

        /// <summary>
        /// 参加按钮
        /// </summary>
        private Button btn_join;

        #endregion

        #region 成员方法

        public MarryPrayView()
        {
        }

        /// <summary>
        /// 访问界面的路径
        /// </summary>
        public override string url
        {
            get { return "UI/Marry/MarryPray.assetbundle"; }
        }

        /// <summary>
        /// 界面所在的层
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// 是否是销毁类型的界面
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// 界面初始化调用
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            UISprite sprHead = this.FindInChild<UISprite>("head1");
            sprHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // Head sprites come from each partner's job (aJob, bJob), not from any per-player
            // image.
            sprHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aJob);

            sprHead = this.FindInChild<UISprite>("head2");
            sprHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sprHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bJob);

            btn_send = this.FindInChild<Button>("btn_send");
            btn_send.onClick = OnSend;

            btn_join = this.FindInChild<Button>("btn_join");
            btn_join.onClick = OnJoin;
            // This is the same state test as in DataUpdated; both places must change together.
            btn_join.isEnabled = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 || Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3;

            this.FindInChild<UILabel>("name1").text = "[1094df]" + Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aName;
            this.FindInChild<UILabel>("name2").text = "[1094df]" + Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bName;
            // Clicking a head opens that partner's info by id. The handler reads the message at
            // click time, so it uses whatever message MarryMode holds then.
            this.FindInChild<UIWidgetContainer>("head1").onClick = (GameObject obj) =>
            {
               Singleton<OtherInfoView>.Instance.OpenView(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.aId);
            };
            this.FindInChild<UIWidgetContainer>("head2").onClick = (GameObject obj) =>
            {
                Singleton<OtherInfoView>.Instance.OpenView(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.bId);
            };
            // The sequence number marrySeq is filled into a localized format.
            this.FindInChild<UILabel>("desc").text = string.Format(LanguageManager.GetWord("MarryPrayView_100"), Singleton<MarryMode>.Instance.MarryWeddingStateMsg.marrySeq);
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }
		

		/// <summary>
		/// Only code 2 affects this view. The handler relies on btn_join having been set in Init.
		/// </summary>
		public override void DataUpdated(object sender,int code)
        {
			if(code == 2)
            {
				btn_join.isEnabled = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 || Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3;
			}
        }

        //发送按钮响应
        private void OnSend(GameObject obj)
        {
            Singleton<MarryPrayChatView>.Instance.OpenView();
        }

        //参加按钮响应
        private void OnJoin(GameObject obj)
        {
            // The scene id 41000 is fixed, so joining always goes to the same scene whichever
            // couple is shown.
            Singleton<MapMode>.Instance.changeScene(41000u, false);
        }
        #endregion
    }
}
