/*
 * One window serves both sides of a proposal, chosen by type when opened: type 1 for the player
 * who proposes and type 2 for the player who received a request. In some cases OpenView shows only
 * a confirm dialog and returns without opening: when a type-1 player already has a partner, or
 * when a type-2 request is of kind 2. Otherwise it stores type, name and id before base.OpenView,
 * and HandleAfterOpenView then hides the buttons that don't belong to that side. Proposing and
 * answering go to MarryControl, always with the stored marryId.
 */
namespace com.game.module.marry
{
	using com.game.consts;
	using com.game.data;
	using com.game.Public.Confirm;
	using com.game.vo;
	using com.game.manager;
	using com.game.utils;
	using com.game.module.test;
	using UnityEngine;

    /// <summary>
    /// 求婚确认窗口
    /// </summary>
    public class MarryProposeView : BaseView<MarryProposeView>
    {
        #region 成员变量

        /// <summary>
        /// 按钮
        /// </summary>
        private Button btn_propose;

        /// <summary>
        /// 按钮
        /// </summary>
        private Button btn_refuse;

        /// <summary>
        /// 按钮
        /// </summary>
        private Button btn_agree;

        /// <summary>
        /// 按钮
        /// </summary>
        private Button btn_list;

        /// <summary>
        /// 按钮
        /// </summary>
        private Button btn_close;

        /// <summary>
        /// 求婚进来还是被求婚进来
        /// </summary>
        private byte type;

        /// <summary>
        /// 求婚对象的名字
        /// </summary>
        private string marryName;

        /// <summary>
        /// 求婚对象的id
        /// </summary>
        private ulong marryId;

        /// <summary>
        /// desc is only rewritten for type 2; for type 1 it keeps the text from the asset.
        /// </summary>
        private UILabel desc;

        #endregion

        #region 构造函数

        public MarryProposeView()
        {

        }

        #endregion

        #region 基类方法

        /// <summary>
        /// 访问路径
        /// </summary>
        public override string url
        {
            get { return "UI/Marry/MarryPropose.assetbundle"; }
        }

        /// <summary>
        /// 所属层
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// 是否需要销毁
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// 访问优先级
        /// </summary>
        public override int panelID
        {
            get { return 110; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void Init()
        {
            btn_close = this.FindInChild<Button>("btn_close");
            btn_close.onClick = (GameObject obj) =>
            {
                CloseView();
            };

            btn_propose = this.FindInChild<Button>("btn_propose");
            btn_propose.onClick = Propose;

            btn_refuse = this.FindInChild<Button>("btn_refuse");
            btn_refuse.onClick = (GameObject obj) =>
            {
                AnwserRequest(false);
            };

            btn_agree = this.FindInChild<Button>("btn_agree");
            btn_agree.onClick = (GameObject obj) =>
            {
                AnwserRequest(true);
            };

            btn_list = this.FindInChild<Button>("btn_list");
            btn_list.onClick = (GameObject obj) =>
            {
                Singleton<MarryNameListView>.Instance.OpenView();
            };

            desc = this.FindInChild<UILabel>("desc");
        }

        /// <summary>
        /// Answers a request of kind 1 for the stored marryId and then closes, whether the answer
        /// is yes or no. Kind-2 answers are sent from the dialog in OpenView instead.
        /// </summary>
        private void AnwserRequest(bool isAgree)
        {
            Singleton<MarryControl>.Instance.AnwserRequest(1, marryId, isAgree);
            CloseView();
        }

        //求婚
        private void Propose(GameObject obj)
        {
            // Nothing happens until a target is set, because marryId stays 0 until SetMarryName or
            // OpenView supplies one.
            if (marryId > 0)
            {
                // The fee is the first diamond value of price row 4501. It is shown in the confirm
                // text, CallPropose is sent only on OK, and the window then closes.
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4501u);
                int[] priceneed = StringUtils.GetArrayStringToInt(priceVo.diam);
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryProposeView_100"),                     
                    string.Format("[1094df]{0}[-]", marryName),
                    string.Format("[FED600]{0}[-]", priceneed[0] + LanguageManager.GetWord("MarryProposeView_200"))),
                    "OK_CANCEL", delegate()
                    {

                        Singleton<MarryControl>.Instance.CallPropose(marryId);
                        CloseView();
                    });
            }
        }

        /// <summary>
        /// btn_list is assigned in Init, so this must be called only after the view has been
        /// initialised. The chosen name replaces the list button's label and becomes the proposal
        /// target.
        /// </summary>
        public void SetMarryName(string marryName, ulong marryId)
        {
            btn_list.label.text = "[03cc04]" + marryName;
            this.marryName = marryName;
            this.marryId = marryId;
        }


        protected override void HandleAfterOpenView()
        {
            // The proposer keeps propose, list and close. The receiver keeps only agree and
            // refuse, so it must answer to leave the window.
            if (type == 1)
            {
                btn_agree.SetActive(false);
                btn_refuse.SetActive(false);
            }
            else if (type == 2)
            {
                btn_close.SetActive(false);
                btn_list.SetActive(false);
                btn_propose.SetActive(false);
                // The receiver's text names the proposer in blue before the localized request
                // wording.
                desc.text = "[a500ce]" + string.Format("[1094df]{0}[-]", marryName) + LanguageManager.GetWord("MarryProposeView_400");
            }
        }

        public void OpenView(byte type, string marryName = null, ulong marryId = 0, byte requestType = 0)
        {
            if (type == 1)
            {
				// A player whose loveId is set can't propose. Instead, a gold fee from price row
				// 4507 is shown next to the current partner's name, and OK calls
				// CallDivorce(false).
				if (MeVo.instance.loveId > 0) 
				{
					SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4507u);
					int[] priceneed = StringUtils.GetArrayStringToInt(priceVo.gold);
					ConfirmMgr.Instance.ShowOkCancelAlert (string.Format (LanguageManager.GetWord ("MarryProposeView_500"),
							string.Format ("[1094df]{0}[-]", MeVo.instance.loveName),
							string.Format ("[FED600]{0}[-]", priceneed[0] + LanguageManager.GetWord("MarryProposeView_600"))), 
						"OK_CANCEL", delegate () {
							Singleton<MarryControl>.Instance.CallDivorce (false);
						});
					return;
				} 
            }
            else if (type == 2)
            {
                // Kind-2 requests name the current partner (loveName) and are answered with kind
                // 2: the first choice sends true and the second sends false.
                if (requestType == 2)
                {
                    ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryProposeView_700"),
                    string.Format("[1094df]{0}[-]", MeVo.instance.loveName)), "SELECT_ONE", delegate()
                    {
                        Singleton<MarryControl>.Instance.AnwserRequest(2, marryId, true);

                    }, LanguageManager.GetWord("MarryProposeView_800"), delegate()
                    {
                        Singleton<MarryControl>.Instance.AnwserRequest(2, marryId, false);
                    }, LanguageManager.GetWord("MarryProposeView_900"));
                    return;
                }
            }

            // Fields are stored before base.OpenView so HandleAfterOpenView and Propose read this
            // call's values, not those of an earlier opening.
            this.type = type;
            this.marryName = marryName;
            this.marryId = marryId;
            base.OpenView();
        }
        #endregion
    }
}
