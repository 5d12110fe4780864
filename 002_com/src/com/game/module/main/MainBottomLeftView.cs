/*
 * Bottom-left part of the main screen, placed on no layer of its own, that holds the RoleLocked
 * flag.
 */
using com.game.module.test;

namespace com.game.module.main
{
    /// <summary>
    /// 主界面左下：RoleLocked 为真时锁住主角(进副本选择界面时等)。
    /// </summary>
    public class MainBottomLeftView : BaseView<MainBottomLeftView>
    {
        public bool RoleLocked;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
    }
}
