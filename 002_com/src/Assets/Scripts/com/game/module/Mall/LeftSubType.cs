/*
 * Binds one sub-type entry of the mall's left-hand list to a UI toggle. The constructor stores the
 * item, open type and sub-type info, then Init names the item, sets its label and picks the
 * starting toggle state from MallMode's default sub-type before attaching OnStateChange. When the
 * toggle turns on, the sub-type is recorded in MallMode and its goods list goes to MallVipView for
 * open type 3, or to MallView otherwise.
 */
using com.game.module.Mall;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Mall
{
    /// <summary>
    /// 子类型数据
    /// </summary>
    public class LeftSubType
    {
        public GameObject leftItem;
        //子类型信息
        private PCustomDataType.PSubTypeInfo subTypeInfo;
        //打开类型，3代表Vip
        private byte openType;

        /// <summary>
        /// Creates an instance with no item bound; Init is not run.
        /// </summary>
        public LeftSubType()
        {
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        public LeftSubType(GameObject leftItem, byte openType, PCustomDataType.PSubTypeInfo subTypeInfo)
        {
            this.leftItem = leftItem;
            this.subTypeInfo = subTypeInfo;
            this.openType = openType;
            // Init must come after the three assignments because it reads all of them.
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            //显示子类型名 和标签
            leftItem.name = subTypeInfo.subType.ToString();
            leftItem.FindInChild<UILabel>("label").text = subTypeInfo.name;
            //设置默认选中
            UIToggle toggle = leftItem.GetComponent<UIToggle>();
            // The handler is detached first so that setting value below does not run
            // OnStateChange; it is attached again at the end.
            toggle.onStateChange = null;
            toggle.startsActive = false;
            // The item name was just set from subType, so the part before the first ':' is
            // compared with the default sub-type for this open type. For example, name "5" with
            // default 5 matches, but the item must also be active in the hierarchy to start
            // selected.
            if (leftItem.name.Split(':')[0] == Singleton<MallMode>.Instance.DefaultSubType(openType).ToString() && leftItem.activeInHierarchy)
            {
                toggle.value = true;
            }
            else
            {
                toggle.value = false;
            }
            toggle.onStateChange = OnStateChange;
        }

        /// <summary>
        /// T状态改变
        /// </summary>
        /// <param name="state">状态</param>
        public void OnStateChange(bool state)
        {
            // Only the toggle turning on does anything; turning off is ignored.
            if (state)
            {
                Singleton<MallMode>.Instance.subType = subTypeInfo.subType;
                var ls = Singleton<MallMode>.Instance.getListPlimitgoods(openType, subTypeInfo.subType);
                if (openType == 3)
                {
                    Singleton<MallVipView>.Instance.updateViewBySubType(ls);
                }
                else {
                    Singleton<MallView>.Instance.updateViewBySubType(ls);
                }
            }
        }
    }
}
