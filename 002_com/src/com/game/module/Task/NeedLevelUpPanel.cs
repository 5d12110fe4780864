/*
 * Tells the player their level is too low and offers shortcut rows to panels where they can level
 * up. ShowPanel stores the required level before opening, so Init can write it into the message.
 * Init builds one row for each pair in guide product 1's guide_to list. Each row shows a star
 * rating, a name and a level, and has a button that opens its panel. The first time the panel is
 * opened, a local flag starts guide 42.
 */
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.utils;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.vo;
using com.game.module.Guide.GuideLogic;

namespace com.game.module.Task
{
    /// <summary>
    /// 等级不足提示面板
    /// </summary>
    public class NeedLevelUpPanel : BaseView<NeedLevelUpPanel>
    {

        private UILabel msg;
        private UIGrid grid;
        private GameObject itemTemp;

        public Button guideBtn;

        public override string url
        {
            get { return "UI/LevelUp/NeedLevelUpPanel.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        private int needLv;

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            SysGuideProduct dataById = BaseDataMgr.instance.GetDataById<SysGuideProduct>(1u);
            FindInChild<Button>("btn_close").onClick = e => { CloseView(); };
            this.grid = FindInChild<UIGrid>("main/grid");
            itemTemp = FindChild("main/grid/item");
            itemTemp.SetActive(false);

            UILabel msg = FindInChild<UILabel>("msg");
            // Opens with red NGUI markup, so the level and text show in red.
            msg.text = "[ff0000]" + needLv + LanguageManager.GetWord("NeedLevelUpPanel_100");

            // guide_to holds pairs of panel id and star count. For example, [3,2,12,5] gives two
            // rows: panel 3 with 2 stars and panel 12 with 5. An odd trailing value is ignored.
            int[] guildTos = StringUtils.GetArrayStringToInt(dataById.guide_to);
            for (int i = 0; i < guildTos.Length / 2; i++)
            {
                int panelID = guildTos[i * 2];
                int star = guildTos[i * 2 + 1];

                GameObject item1 = NGUITools.AddChild(grid.gameObject, itemTemp);
                item1.SetActive(true);

                for (int j = 1; j <= 5; j++)
                {
                    UISprite sprite = NGUITools.FindInChild<UISprite>(item1, "stars/" + j);
                    // Stars up to the pair's count use star04 and the rest star03, across five
                    // fixed slots.
                    sprite.spriteName = j <= star ? "star04" : "star03";

                }


                SysGuideLimitVo dataById2 = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelID);
                UILabel name = NGUITools.FindInChild<UILabel>(item1, "name");
                name.text = dataById2.name;

                UILabel lvl = NGUITools.FindInChild<UILabel>(item1, "lvl");
                lvl.text = "Lv." + dataById2.lvl;
                Button btn_go = NGUITools.FindInChild<Button>(item1, "btn_go");
                // The lambda captures its own panelID from each pass of the loop, so each button
                // opens its own row's panel.
                btn_go.onClick = e =>
                {
                    CommonMode.Instance.OpenPanel(panelID);
                };

                // The button of the panel 12 row is kept in guideBtn.
                if (panelID == 12)
                {
                    guideBtn = btn_go;
                }
            }
            this.grid.Reposition();

            GuideCheck();

        }

        private void GuideCheck()
        {
            // The flag is set after the check, so guide 42 starts only on the first opening
            // recorded in local storage.
            bool boolb = LocalVarManager.GetBool("NEED_LEVEL_UP_PANEL_OPEN");
            if (!boolb)
            {
                GuideManager.Instance.CurrentGuideType = 42;
                GuideBase ib = GuideManager.Instance.GetGuideLogic(42);
                ib.BeginGuide();
            }

            LocalVarManager.SetBool("NEED_LEVEL_UP_PANEL_OPEN", true);
        }

        /// <summary>
        /// 根据要求等级显示提示面板
        /// </summary>
        /// <param name="needLv"></param>
        public void ShowPanel(int needLv)
        {
            // needLv must be set before OpenView, because Init reads it for the message.
            this.needLv = needLv;
            this.OpenView();
        }


    }
}
