namespace com.game.consts
{
    public class SysFunConst
    {
        public const short SF_10 = 10; //坐骑
        public const short SF_11 = 11; //化仙炉
        public const short SF_12 = 12; //无级封印
        public const short SF_13 = 13; //铸体
        public const short SF_14 = 14; //铸魂
        public const short SF_15 = 15; //闯天关界面
        public const short SF_16 = 16; //武神坛
        public const short SF_17 = 17; //日常活动
        public const short SF_18 = 18; //云游商人
        public const short SF_19 = 19; //护送皇嗣
        public const short SF_20 = 20; //婚宴
        public const short SF_21 = 21; //时装召唤
        public const short SF_22 = 22; //神器召唤

    }
}
