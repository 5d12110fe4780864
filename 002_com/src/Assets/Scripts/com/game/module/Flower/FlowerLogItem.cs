/*
 * Builds one row of the flower log list as a clone of a static template, which must be assigned
 * before any row is constructed. SetItemInfo fills the row from a log entry or hides it when given
 * null. The layout depends on FlowerMode.logType. At 4 or above, the number and time labels shift
 * right and the flower button is hidden. Otherwise, both labels return to their cached positions,
 * and the button opens the flower view for that player. Clicking the name opens the player's info
 * view.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.manager;
using com.game.data;

using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.TopList;

using UnityEngine;
using PCustomDataType;


namespace Assets.Scripts.com.game.module.Flower
{
    public class FlowerLogItem
    {
        public static GameObject templateGo;
        public GameObject gameObject;

        private UILabel txtOne;
        private UILabel txtTweo;
        private UILabel txtThree;
        private UISprite spHead;

        private PFlowerLog pflog;

        private Button flowerButton;
        private UIWidgetContainer SeeOherInfo;
        /// <summary>
        /// These hold the labels' original positions. Every layout change is computed from them, so
        /// reusing a row never makes the offsets pile up.
        /// </summary>
        private Vector3 point2;
        private Vector3 point3;

        public FlowerLogItem()
        {
            this.Init();
        }

        private void Init()
        {
            if (this.gameObject == null)
            {
                // The clone is activated at once, because the shared template is kept inactive.
                this.gameObject = UnityEngine.Object.Instantiate(templateGo) as GameObject;
                this.gameObject.SetActive(true);

                this.spHead = NGUITools.FindInChild<UISprite>(this.gameObject, "headicon");
                this.txtOne = NGUITools.FindInChild<UILabel>(this.gameObject, "name");
                this.txtTweo = NGUITools.FindInChild<UILabel>(this.gameObject, "num");
                this.txtThree = NGUITools.FindInChild<UILabel>(this.gameObject, "time");

                this.flowerButton = NGUITools.FindInChild<Button>(this.gameObject, "flower");
                // The same "name" object serves as both the name label and the click target that
                // opens the player's info view.
                this.SeeOherInfo = NGUITools.FindInChild<UIWidgetContainer>(this.gameObject, "name");

                this.point2 = this.txtTweo.transform.localPosition;
                this.point3 = this.txtThree.transform.localPosition;
            }
        }

        public void SetItemInfo(PFlowerLog pflog)
        {
            this.pflog = pflog;

            // A null entry hides the row and leaves the labels unchanged, which is how
            // FlowerLogView hides spare pooled rows.
            if (pflog == null)
            {
                this.gameObject.SetActive(false);
                return;
            }
            else
            {
                this.gameObject.SetActive(true);
            }

            this.setHeadIcon(this.spHead, pflog.player.job);
            this.txtThree.text = string.Format("[03cc04]{0}[-]", TimeUtil.GetElapesdTimeDesc(pflog.presentTime));

            this.SeeOherInfo.onClick = delegate(GameObject go)
            {
                // A role id of 0 means no player to open, so the click does nothing.
                if (pflog.player.roleId > 0)
                {
                    Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(pflog.player.roleId);
                }
            };

            if (Singleton<FlowerMode>.Instance.logType >= 4)
            {
                // For log types of 4 and above, the number label moves 70 units right and the time
                // label 50 units right of their cached positions.
                this.txtTweo.transform.localPosition = new Vector3(this.point2.x + 70, this.point2.y, this.point2.z);
                this.txtThree.transform.localPosition = new Vector3(this.point3.x + 50, this.point3.y, this.point3.z);

                this.flowerButton.SetActive(false);

                this.txtOne.text = LanguageManager.GetWord("FlowerLogItem_100") + string.Format("[FED600]{0}[-]", pflog.player.name);
                // A count is appended only above one. For example, num 3 gives " X 3", and num 1
                // adds nothing.
                this.txtTweo.text = this.getFlowerName(pflog.type) + (pflog.num > 1 ? " X " + pflog.num : string.Empty);
            }
            else
            {
                this.txtTweo.transform.localPosition = this.point2;
                this.txtThree.transform.localPosition = this.point3;

                this.flowerButton.SetActive(true);
                this.flowerButton.onClick = openFlowerView;

                // The "[u]" tag inside the colour tag underlines the player name, which is
                // clickable in this layout.
                this.txtOne.text = string.Format("[FED600]{0}[-]", "[u]" + pflog.player.name);
                this.txtTweo.text = LanguageManager.GetWord("FlowerLogItem_200") + this.getFlowerName(pflog.type) + (pflog.num > 1 ? " X " + pflog.num : string.Empty);
            }
        }

        private void openFlowerView(GameObject go)
        {
            // This reads the field, so the button acts on whatever entry was set last.
            if (pflog.player.roleId > 0)
            {
                Singleton<FlowerView>.Instance.OpenView(pflog.player.roleId);
            }
        }

        private void setHeadIcon(UISprite spHead, byte job)
        {
            spHead.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(job);
        }

        private string getFlowerName(byte type)
        {
            uint flowerId = 0;

            // Types 1 to 3 map to the same item ids as FlowerMode.FlowerDic. Any other type falls
            // back to the first id.
            switch (type)
            {
                case 1:
                    flowerId = 100060;
                    break;
                case 2:
                    flowerId = 100061;
                    break;
                case 3:
                    flowerId = 100062;
                    break;
                default:
                    flowerId = 100060;
                    break;
            }


            var sysFlower = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);
            // Returns the item's name, coloured by its configured colour.
            return ColorUtils.GetEquipColor(sysFlower.color, sysFlower.name);
        }
    }
}
